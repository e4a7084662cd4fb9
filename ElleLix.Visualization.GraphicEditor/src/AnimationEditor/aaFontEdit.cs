#region Using Directives

using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;

using ElleLix.Visualization.GraphicLibrary;
using ElleLix.Visualization.GraphicLibrary.Common;


#endregion

namespace ElleLix.Visualization.AnimationEditor
{
    /// <summary>
    /// This class is a Font Edit User Control.
    /// <para>
    /// This class is a user control for editing font. It consists of a label and a button. 
    /// The label shows the current font and opens the font dialog when double clicked.
    /// The button when clicked opens up the font dialog for selecting a font.
    /// Text States list uses this control for creating and editing font.
    /// </para>
    /// </summary>
    public class aaFontEdit : System.Windows.Forms.UserControl
    {
        #region fields
        /// <summary>
        /// the font edit button used to show the font dialog
        /// </summary>
        protected aaCustomFontEditButton m_showFontDialogButton;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        protected System.ComponentModel.IContainer components;
        /// <summary>
        /// the Font label used to disply font description
        /// </summary>
        protected System.Windows.Forms.Label m_fontLabel;

        /// <summary>
        /// whether the font style information is to be diaplyed
        /// </summary>
        protected bool m_showFontStyleInfo;
        /// <summary>
        /// the font 
        /// </summary>
        protected aaFont m_font;
        #endregion


         #region Public Events
        /// <summary>
        /// This event is raised when the current font has been changed (edited).
        /// </summary>
        public event FontChangedEventHandler CurrentFontChanged;
        #endregion

        #region methods
        /// <summary>
        /// Constructor: Creats a new font edit object
        /// </summary>
        public aaFontEdit()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();
            // Assigned through the property so the label text is filled from the start. This
            // control owns the font and disposes it when it is replaced or when the control is
            // disposed.
            CurrentFont = new aaFont();
        }
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
            // The owned font is released after the child controls. It was adopted through
            // CurrentFont, so callers must not dispose it themselves.
            if (m_font != null)
            {
                m_font.Dispose();
                m_font = null;
            }
            // Suppressing finalization here means the logging finalizer runs only for instances
            // that were never disposed.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Destructor
        /// </summary>
        ~aaFontEdit()
        {
            // Reached only when Dispose was never called. It records the undisposed type through
            // the logger.
            aaVisLogger.LogDisposeError(this.GetType());
        }

        /// <summary>
        /// This portion of the class will initilize all of the components that are used for
        /// the apearance of the aaFontEdit Control.  
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources= new System.ComponentModel.ComponentResourceManager(typeof(aaFontEdit)); 
            this.m_showFontDialogButton = new aaCustomFontEditButton();
            this.m_fontLabel = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // m_showFontDialogButton
            // 
            resources.ApplyResources(this.m_showFontDialogButton, "m_showFontDialogButton");
            this.m_showFontDialogButton.IgnoreKeyUp = false;
            this.m_showFontDialogButton.Name = "m_showFontDialogButton";
            this.m_showFontDialogButton.Click += new System.EventHandler(this.m_showFontDialogButton_Click);
            // 
            // m_fontLabel
            // 
            resources.ApplyResources(this.m_fontLabel, "m_fontLabel");
            this.m_fontLabel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_fontLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.m_fontLabel.Name = "m_fontLabel";
            this.m_fontLabel.DoubleClick += new System.EventHandler(this.m_fontLabel_DoubleClick);
            // 
            // aaFontEdit
            // 
            this.Controls.Add(this.m_fontLabel);
            this.Controls.Add(this.m_showFontDialogButton);
           resources.ApplyResources(this, "$this"); 
            this.Name = "aaFontEdit";
            this.ResumeLayout(false);

        }
        #endregion


        #region properties
        /// <summary>
        /// Gets or sets the current font. 
        /// <para>This is a property that store the currently-displayed Font, the font
        /// will be disposed when this user control is disposed, The font value set is adopted
        /// by the user control.</para>
        /// </summary>
        public virtual aaFont CurrentFont 
        {
            get 
            {
                return m_font;    
            }
            set 
            {
                // The previous font is disposed before the new value is adopted. The value must
                // therefore be a different instance from the one held, or it would be disposed and
                // then stored.
                if (m_font != null)
                {
                    m_font.Dispose();
                    m_font = null;
                }
                m_font = value;
                if (m_font != null)
                {
                    // ShowFontStyleInfo is read only here, so changing it has no effect on the
                    // label until a font is assigned again.
                    if (m_showFontStyleInfo)
                        m_fontLabel.Text = String.Format(" {0} {1}", m_font.Description, 
                            aaTextStyleTruthTableItem.GetFontDetailString(m_font, true));
                    else
                        m_fontLabel.Text = String.Format(" {0}", m_font.Description);
                }
                else
                {
                    // A null font leaves an empty label and no font owned.
                    m_fontLabel.Text = String.Empty;
                }
            }
        }

        /// <summary>
        /// Gets or sets whether the font style information is to be diaplyed
        /// </summary>
        public bool ShowFontStyleInfo
        {
            get
            {
                return m_showFontStyleInfo;
            }
            set
            {
                m_showFontStyleInfo = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the Tab key up message is ignored
        /// by the font dialog button.
        /// </summary>
        public bool IgnoreKeyUp
        {
            get
            {
                return m_showFontDialogButton.IgnoreKeyUp;
            }
            set
            {
                m_showFontDialogButton.IgnoreKeyUp = value;
            }
        }

        /// <summary>
        /// Gets the Font Label.
        /// </summary>
        internal Label FontLabel 
        {
            get 
            {
                return m_fontLabel;
            }
        }

        /// <summary>
        /// Gets the Font Dialog Button.
        /// </summary>
        internal aaCustomFontEditButton ShowFontDialogButton
        {
            get
            {
                return m_showFontDialogButton;
            }
        }	
        #endregion 

        #region internal methods
        /// <summary>
        /// This method is used to show the font dialog.
        /// </summary>
        internal void ShowFontDialog()
        {
            // The dialog limits the pickable size to between 1 and 2000.
            FontDialog fontDialog = new FontDialog();
            fontDialog.MaxSize = 2000;
            fontDialog.MinSize = 1;
            Font currentFont = null;
            // A System.Drawing.Font copy is built from the current font's values. It seeds the
            // dialog and later serves as the baseline for the change comparison.
            if (m_font != null)
            {
                // first make a copy of the font  pointed to
                currentFont = new Font(m_font.Name, m_font.Size, 
                    m_font.Style,  m_font.Unit, m_font.ScriptCharset);
            }

            if (currentFont != null)
                fontDialog.Font = currentFont;

            // On any result other than OK, the current font is kept and no event is raised.
            DialogResult result = fontDialog.ShowDialog();
            if (result == DialogResult.OK)
            {
                bool fontHasChanged = true;

                // The size is passed through aaMath.Round before the comparison, so the comparison
                // and the stored font both use the rounded size.
                Font newFont = new Font(fontDialog.Font.Name, 
                    (float)aaMath.Round(fontDialog.Font.Size),
                    fontDialog.Font.Style,
                    fontDialog.Font.Unit, fontDialog.Font.GdiCharSet);

                if (currentFont != null)
                {
                    // Every listed attribute must match for the pick to count as unchanged.
                    // Choosing the same font again therefore raises no event and does not replace
                    // the owned font.
                    if (newFont.Name.Equals(currentFont.Name))
                        if (newFont.Style.Equals(currentFont.Style))
                            if (newFont.Size.Equals(currentFont.Size))
                                if (newFont.Strikeout.Equals(currentFont.Strikeout))
                                    if (newFont.Underline.Equals(currentFont.Underline))
                                        if (newFont.Unit.Equals(currentFont.Unit))
                                            if (newFont.GdiCharSet.Equals(currentFont.GdiCharSet))
                                            {
                                                fontHasChanged = false;
                                            }

                    // The copy only served to seed the dialog and act as the baseline, so it is
                    // released whether or not the font changed.
                    currentFont.Dispose();
                }

                // if it has changed we need to create the changed events and re-instanciate the font
                if (fontHasChanged)
                {
                    // The setter disposes the old font and refreshes the label before the event
                    // fires. Handlers receive the same instance the control owns, and it is
                    // disposed when it is next replaced.
                    CurrentFont = new aaFont(newFont);
                    OnFontChanged(new FontChangedEventArgs(CurrentFont));
                }

                if (newFont != null)
                {
                    newFont.Dispose();
                    newFont = null;
                }
                fontDialog.Dispose();
            }
        }
        /// <summary>
        /// Fires the Font Changed Event.
        /// </summary>
        /// <param name="e"></param>
        protected virtual void OnFontChanged(FontChangedEventArgs e)
        {
            // With no subscribers, the change is applied silently.
            if (CurrentFontChanged != null)
                CurrentFontChanged(this, e);
            
        }

        /// <summary>
        /// Font button clicked event handler. shows the font dialog when the button is clicked
        /// </summary>
        /// <param name="sender">clicked button</param>
        /// <param name="e">event arguments</param>
        private void m_showFontDialogButton_Click(object sender, System.EventArgs e)
        {
            ShowFontDialog();
        }

        /// <summary>
        /// Font label double clicked event handler. Shows the font dialog 
        /// </summary>
        /// <param name="sender">double clicked label</param>
        /// <param name="e">event arguments</param>
        private void m_fontLabel_DoubleClick(object sender, System.EventArgs e)
        {
            ShowFontDialog();
        }
        #endregion 
    }
}
