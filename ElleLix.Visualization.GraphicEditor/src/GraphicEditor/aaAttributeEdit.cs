/*
 * A user control pairs a text box with a button; the button's Click and the box's DoubleClick both
 * open the galaxy browser supplied through Initialize. ShowGalaxyBrowser builds the browser's
 * start-up state from m_textboxType, writes the first returned reference into the box and raises
 * AttributeChanged with the trimmed text. Typed edits use a flag instead: Enter clears it,
 * TextChanged sets it and Leave raises the event if it is set. Subscribers therefore get one path
 * for picked values and another for typed ones, but the same trimmed string in both.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using ElleLix.IDE.GalaxyBrowser.Common;
using ElleLix.IDE.GalaxyBrowser.Public;

namespace ElleLix.Visualization.GraphicEditor
{
    /// <summary>
    /// Text box with a button that opens the galaxy browser to pick a reference. AttributeChanged
    /// is raised after a pick, or on leaving the box after typing.
    /// </summary>
    public class aaAttributeEdit : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Holds the reference being edited; Text, AttributeString and the browser's initial
        /// selection all read it directly.
        /// </summary>
        private System.Windows.Forms.TextBox m_attributeTextBox;
        private System.Windows.Forms.Button m_showGalaxyBrowserButton;
        /// <summary>
        /// Per-focus-visit dirty flag shared by the Enter, TextChanged and Leave handlers.
        /// </summary>
        private bool m_textChanged;
        /// <summary>
        /// Decides which branch ShowGalaxyBrowser takes and whether a returned graphic item must be
        /// a Display; the initial Expression value selects the attribute-browser branch.
        /// </summary>
        private ElleLix.Visualization.AnimationEditor.aaExpressionEditType m_textboxType = ElleLix.Visualization.AnimationEditor.aaExpressionEditType.Expression;
        /// <summary>
        /// Null until Initialize is called; the browser cannot open before that.
        /// </summary>
        protected ElleLix.IDE.GalaxyBrowser.Common.IGalaxyBrowser m_galaxyBrowser = null;

        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// Raised only through OnAttributeChanged, after a browse result is applied or on Leave
        /// after an edit.
        /// </summary>
        public event AttributeChangedEventHandler AttributeChanged;

        /// <summary>
        /// The galaxy browser is still null here, so a click before Initialize shows the
        /// not-connected message.
        /// </summary>
        public aaAttributeEdit()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();
        }

        #region Component Designer generated code
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // Only the designer container is released here; the child controls are in Controls and
            // are left to the base class.
            if( disposing )
            {
                if(components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(aaAttributeEdit));
            this.m_attributeTextBox = new System.Windows.Forms.TextBox();
            this.m_showGalaxyBrowserButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // m_attributeTextBox
            // 
            this.m_attributeTextBox.AccessibleDescription = resources.GetString("m_attributeTextBox.AccessibleDescription");
            this.m_attributeTextBox.AccessibleName = resources.GetString("m_attributeTextBox.AccessibleName");
            this.m_attributeTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_attributeTextBox.Anchor")));
            this.m_attributeTextBox.AutoSize = ((bool)(resources.GetObject("m_attributeTextBox.AutoSize")));
            this.m_attributeTextBox.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_attributeTextBox.BackgroundImage")));
            this.m_attributeTextBox.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_attributeTextBox.Dock")));
            this.m_attributeTextBox.Enabled = ((bool)(resources.GetObject("m_attributeTextBox.Enabled")));
            this.m_attributeTextBox.Font = ((System.Drawing.Font)(resources.GetObject("m_attributeTextBox.Font")));
            this.m_attributeTextBox.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_attributeTextBox.ImeMode")));
            this.m_attributeTextBox.Location = ((System.Drawing.Point)(resources.GetObject("m_attributeTextBox.Location")));
            this.m_attributeTextBox.MaxLength = ((int)(resources.GetObject("m_attributeTextBox.MaxLength")));
            this.m_attributeTextBox.Multiline = ((bool)(resources.GetObject("m_attributeTextBox.Multiline")));
            this.m_attributeTextBox.Name = "m_attributeTextBox";
            this.m_attributeTextBox.PasswordChar = ((char)(resources.GetObject("m_attributeTextBox.PasswordChar")));
            this.m_attributeTextBox.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_attributeTextBox.RightToLeft")));
            this.m_attributeTextBox.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("m_attributeTextBox.ScrollBars")));
            this.m_attributeTextBox.Size = ((System.Drawing.Size)(resources.GetObject("m_attributeTextBox.Size")));
            this.m_attributeTextBox.TabIndex = ((int)(resources.GetObject("m_attributeTextBox.TabIndex")));
            this.m_attributeTextBox.Text = resources.GetString("m_attributeTextBox.Text");
            this.m_attributeTextBox.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("m_attributeTextBox.TextAlign")));
            this.m_attributeTextBox.Visible = ((bool)(resources.GetObject("m_attributeTextBox.Visible")));
            this.m_attributeTextBox.WordWrap = ((bool)(resources.GetObject("m_attributeTextBox.WordWrap")));
            this.m_attributeTextBox.TextChanged += new System.EventHandler(this.AttributeTextBox_TextChanged);
            this.m_attributeTextBox.DoubleClick += new System.EventHandler(this.AttributeTextBox_DoubleClick);
            this.m_attributeTextBox.Leave += new System.EventHandler(this.AttributeTextBox_Leave);
            this.m_attributeTextBox.Enter += new System.EventHandler(this.AttributeTextBox_Enter);
            // 
            // m_showGalaxyBrowserButton
            // 
            this.m_showGalaxyBrowserButton.AccessibleDescription = resources.GetString("m_showGalaxyBrowserButton.AccessibleDescription");
            this.m_showGalaxyBrowserButton.AccessibleName = resources.GetString("m_showGalaxyBrowserButton.AccessibleName");
            this.m_showGalaxyBrowserButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_showGalaxyBrowserButton.Anchor")));
            this.m_showGalaxyBrowserButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_showGalaxyBrowserButton.BackgroundImage")));
            this.m_showGalaxyBrowserButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_showGalaxyBrowserButton.Dock")));
            this.m_showGalaxyBrowserButton.Enabled = ((bool)(resources.GetObject("m_showGalaxyBrowserButton.Enabled")));
            this.m_showGalaxyBrowserButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("m_showGalaxyBrowserButton.FlatStyle")));
            this.m_showGalaxyBrowserButton.Font = ((System.Drawing.Font)(resources.GetObject("m_showGalaxyBrowserButton.Font")));
            this.m_showGalaxyBrowserButton.Image = ((System.Drawing.Image)(resources.GetObject("m_showGalaxyBrowserButton.Image")));
            this.m_showGalaxyBrowserButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_showGalaxyBrowserButton.ImageAlign")));
            this.m_showGalaxyBrowserButton.ImageIndex = ((int)(resources.GetObject("m_showGalaxyBrowserButton.ImageIndex")));
            this.m_showGalaxyBrowserButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_showGalaxyBrowserButton.ImeMode")));
            this.m_showGalaxyBrowserButton.Location = ((System.Drawing.Point)(resources.GetObject("m_showGalaxyBrowserButton.Location")));
            this.m_showGalaxyBrowserButton.Name = "m_showGalaxyBrowserButton";
            this.m_showGalaxyBrowserButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_showGalaxyBrowserButton.RightToLeft")));
            this.m_showGalaxyBrowserButton.Size = ((System.Drawing.Size)(resources.GetObject("m_showGalaxyBrowserButton.Size")));
            this.m_showGalaxyBrowserButton.TabIndex = ((int)(resources.GetObject("m_showGalaxyBrowserButton.TabIndex")));
            this.m_showGalaxyBrowserButton.Text = resources.GetString("m_showGalaxyBrowserButton.Text");
            this.m_showGalaxyBrowserButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_showGalaxyBrowserButton.TextAlign")));
            this.m_showGalaxyBrowserButton.Visible = ((bool)(resources.GetObject("m_showGalaxyBrowserButton.Visible")));
            this.m_showGalaxyBrowserButton.Click += new System.EventHandler(this.GalaxyBrowserButton_Click);
            // 
            // aaAttributeEdit
            // 
            this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
            this.AccessibleName = resources.GetString("$this.AccessibleName");
            this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
            this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
            this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.Controls.Add(this.m_showGalaxyBrowserButton);
            this.Controls.Add(this.m_attributeTextBox);
            this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
            this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
            this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
            this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
            this.Name = "aaAttributeEdit";
            this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
            this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// Forwards to the inner text box untrimmed, while events carry the trimmed
        /// AttributeString.
        /// </summary>
        public override string Text
        {
            set
            {
                // Setting the text raises the inner box's TextChanged, which marks the control as
                // edited.
                m_attributeTextBox.Text = value;
            }
            get
            {
                return m_attributeTextBox.Text;
            }
        }

        /// <summary>
        /// Leading and trailing whitespace is removed; an empty box gives an empty string.
        /// </summary>
        protected string AttributeString
        {
            get
            {
                string attribute = m_attributeTextBox.Text;
                // For example "  Tank1.Level " becomes "Tank1.Level"; text made only of spaces
                // becomes an empty string.
                if (attribute.Length > 0)
                {
                    attribute = attribute.TrimStart();
                    attribute = attribute.TrimEnd();
                }
                return attribute;
            }
        }

        private void GalaxyBrowserButton_Click(object sender, System.EventArgs e)
        {
            this.ShowGalaxyBrowser();
        }

        /// <summary>
        /// Can be called again to swap the browser; passing null brings back the not-connected
        /// message on the next browse.
        /// </summary>
        public void Initialize(ElleLix.IDE.GalaxyBrowser.Common.IGalaxyBrowser galaxyBrowser)
        {
            m_galaxyBrowser = galaxyBrowser;
        }

        private void ShowGalaxyBrowser()
        {
            // A local copy is used so the null check and every later call see the same instance.
            ElleLix.IDE.GalaxyBrowser.Common.IGalaxyBrowser galaxyBrowser = m_galaxyBrowser;
            if (galaxyBrowser is null)
            {
                MessageBox.Show(aaGraphicEditorResource.GetString("Browser.NotConnected"));
                return;
            }

            ElleLix.IDE.GalaxyBrowser.Common.IaaReturnValues browserReturnInfo = null;
            try
            {
                IBrowserInitialState browserParams = new BrowserInitialState();
                // Starts with no extensions; only the attribute cases below change the mask.
                browserParams.BrowserExtensionMask = 0;
                browserParams.ExcludedExtensions = null;

                IObjectFilter objFilter = new ObjectFilter();
                // Browsing is limited to the local galaxy; this filter reaches the browser only
                // through the custom filter set in the attribute cases.
                objFilter.BrowseScope = EBrowseScope.BROWSE_LOCAL_GALAXY;

                // Only the expression and attribute types add an included extension. For any other
                // type the browser opens only if the mask no longer equals BEM_NONE.
                switch (m_textboxType)
                {
                    case ElleLix.Visualization.AnimationEditor.aaExpressionEditType.Expression:
                    case ElleLix.Visualization.AnimationEditor.aaExpressionEditType.Attribute:
                    case ElleLix.Visualization.AnimationEditor.aaExpressionEditType.AttributeReference:
                        {
                            //*** set up the attribute browser
                            IAttributeCustomFilter customFilter = new AttributeCustomFilter();
                            // Stays empty unless the AttributeReference branch replaces it with
                            // the writable-attributes name.
                            customFilter.FilterName = string.Empty;
                            customFilter.ObjectFilter = objFilter;

                            IAttributeInitializeParams initParams = new AttributeInitializeParams();
                            // The untrimmed box text is passed, so leading or trailing spaces
                            // reach the browser as typed.
                            initParams.InitialSelection = m_attributeTextBox.Text;
                            // Single selection matches the result handling, which reads only
                            // element 0.
                            initParams.WantMultiSelection = false;

                            //*** if user wants only writable attributes filter by category
                            if (m_textboxType == ElleLix.Visualization.AnimationEditor.aaExpressionEditType.AttributeReference)
                            {
                                FilterFields filterFields = new FilterFields();
                                // For references, only attributes in these categories can be
                                // browsed, under the writable-attributes filter name.
                                string[] categories = new string[] {
													   "Writeable_U","Writeable_S","Writeable_US","Writeable_UC","Writeable_USC",
												       "Writeable_UC_Lockable","Writeable_USC_Lockable", "SystemInternal_Browsable"};
                                // Replaces any category filter with this fixed list; a name that
                                // differs in spelling from the browser's categories matches
                                // nothing.
                                filterFields.Category = categories;
                                customFilter.FilterName = aaGraphicEditorResource.GetString("Browser.WritableAttributes");
                                customFilter.AttrFilter = filterFields;
                            }//if

                            // The same Guid is used for the included extension and, below, as the
                            // default, so the attribute browser shows first.
                            IBrowserExtensionInfo extensionInfo = new BrowserExtensionInfo(galaxyBrowser.DefaultAttributeBrowserControlGuid,
                                                   (System.Object)initParams, (System.Object)customFilter);

                            // Setting this mask is what lets the BEM_NONE check below call
                            // BrowseGalaxy.
                            browserParams.BrowserExtensionMask = EBrowserExtensionMask.BEM_INCLUDED_EXTENSIONS;
                            browserParams.IncludedExtensions = new IBrowserExtensionInfo[] { extensionInfo };
                            //*** make the attribute browser as default ie: on top of galaxy browser
                            browserParams.DefaultExtension = galaxyBrowser.DefaultAttributeBrowserControlGuid;
                        }

                        break;
                    default:
                        break;
                }

                // BrowseGalaxy fills browserReturnInfo through its out parameter; if it is
                // skipped, browserReturnInfo stays null.
                if (browserParams.BrowserExtensionMask != EBrowserExtensionMask.BEM_NONE)
                {
                    //* call galaxy browser
                    galaxyBrowser.BrowseGalaxy(browserParams, out browserReturnInfo);
                }//if
            }
            catch (Exception ex)
            {
                // Errors are logged, not shown; the result handling below still runs on whatever
                // browserReturnInfo holds.
                ElleLix.Diagnostics.Logger.LogError("ShowGalaxyBrowser: " + ex.Message);
            }

            // Null when the browser was not called or a call failed before filling the result;
            // nothing changes then.
            if (browserReturnInfo != null)
            {
                // Only the first returned value is used; multi-selection is turned off when
                // browsing attributes.
                if ((browserReturnInfo.ReturnValues != null) && (browserReturnInfo.ReturnValues.Length > 0))
                {
                    object[] returnValues = browserReturnInfo.ReturnValues;

                    // The array type decides the result shape: graphic item references or plain
                    // strings. Any other type is ignored.
                    if (returnValues is ElleLix.IDE.GalaxyBrowser.Common.IGraphicItemReference[])
                    {
                        // A cast of the whole array; only element 0 is read below.
                        ElleLix.IDE.GalaxyBrowser.Common.IGraphicItemReference[] itemRef = (ElleLix.IDE.GalaxyBrowser.Common.IGraphicItemReference[])returnValues;

                        // Only this type checks the element kind; every other type takes the first
                        // reference as it is.
                        if (m_textboxType == ElleLix.Visualization.AnimationEditor.aaExpressionEditType.VisualElementReference)
                        {
                            // Anything but a Display, compared case-insensitively, is refused; the
                            // text stays unchanged and no event is raised.
                            if (String.Compare(itemRef[0].VisualElementType, "Display", true) != 0)
                            {
                                // The message uses the caption of the form that hosts this control
                                // as its title.
                                MessageBox.Show(aaGraphicEditorResource.GetString("Expression.DisplayExpected"), this.FindForm().Text);
                                return;
                            }

                            m_attributeTextBox.Text = itemRef[0].Reference;
                        }
                        else
                        {
                            m_attributeTextBox.Text = itemRef[0].Reference;
                        }

                        // Raised even if the picked reference equals the text already shown.
                        AttributeChangedEventArgs args = new AttributeChangedEventArgs(this.AttributeString);
                        this.OnAttributeChanged(args);
                    }
                    else if (returnValues is string[])
                    {
                        // A string result is written as it is; the event value below is the
                        // trimmed form.
                        m_attributeTextBox.Text = ((string[])returnValues)[0];
                        AttributeChangedEventArgs args = new AttributeChangedEventArgs(this.AttributeString);
                        this.OnAttributeChanged(args);
                    }
                }
            }
        }

        /// <summary>
        /// Subclasses can override to act before or instead of notifying subscribers; the null
        /// check skips the call when no handler is attached.
        /// </summary>
        protected virtual void OnAttributeChanged(AttributeChangedEventArgs e)
        {
            if (AttributeChanged != null)
                this.AttributeChanged(this, e);
        }

        private void AttributeTextBox_Enter(object sender, System.EventArgs e)
        {
            // Changes are tracked per focus visit, so leaving without typing raises nothing.
            m_textChanged = false;
        }

        /// <summary>
        /// Leaving without typing raises nothing, because Enter cleared the flag.
        /// </summary>
        private void AttributeTextBox_Leave(object sender, System.EventArgs e)
        {
            //*** only raise when text has changed
            if (m_textChanged)
            {
                AttributeChangedEventArgs args = new AttributeChangedEventArgs(this.AttributeString);
                this.OnAttributeChanged(args);
            }
        }

        /// <summary>
        /// Fires for text set in code as well, such as the Text setter or a browse result, not only
        /// for typing.
        /// </summary>
        private void AttributeTextBox_TextChanged(object sender, System.EventArgs e)
        {
            m_textChanged = true;
        }

        /// <summary>
        /// Same path as the button, so a double-click with no galaxy browser set shows the
        /// not-connected message.
        /// </summary>
        private void AttributeTextBox_DoubleClick(object sender, System.EventArgs e)
        {
            //*** show the galaxy browser
            this.ShowGalaxyBrowser();
        }
    }
}
