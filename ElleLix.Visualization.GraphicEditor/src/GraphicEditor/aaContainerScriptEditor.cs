/*
 * A modal WinForms dialog for editing the scripts of a symbol container. It handles one predefined
 * entry, made of the startup, shutdown and execute scripts held in the caller's SortedList, plus
 * any number of named scripts. The named scripts are cloned into a local list keyed by upper-cased
 * name, so edits stay local until OK. On OK everything is compiled, the user chooses whether to
 * keep errors, and the clones are merged back into the caller's list before NamedScriptUpdate is
 * raised. Tag validation is switched off for the lifetime of the dialog, and layout preferences
 * round-trip through the element's shared ambient data.
 */
namespace ElleLix.Visualization.GraphicEditor
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using System.Resources;
    using System.Globalization;

    using ElleLix.Visualization.GraphicLibrary;
    using ElleLix.Visualization.GraphicEditor.ColorPicker;
    using ElleLix.Visualization.AnimationEditor;
    using ElleLix.UI.CommonControls;
    using ElleLix.CommonUI;
    using ElleLix.Visualization.GraphicEditor.ContainerScript;
    using ElleLix.Visualization.GraphicLibraryInternal;
    using ElleLix.Visualization.GPI.IGPI;

    /// <summary>
    /// Implements IAnimationEditor so the two embedded script controls can be handed this form
    /// through their Initialize calls and read Services, Compiler, GraphicElement and the read-only
    /// flag from it; the animation-only members of that interface are empty here.
    /// </summary>
    public class aaContainerScriptEditor : System.Windows.Forms.Form, ElleLix.Visualization.AnimationEditor.IAnimationEditor
    {
        #region Delegates and Events
        /// <summary>
        /// The handler receives the aaNamedScriptEventArgs built in the OK handler, passed through
        /// the plain EventArgs parameter.
        /// </summary>
        public delegate void NamedScriptUpdateEventHandler(object sender, EventArgs e);

        /// <summary>
        /// Raised at most once per dialog, from the OK path only, after the local clones have been
        /// merged back into the caller's list.
        /// </summary>
        public event NamedScriptUpdateEventHandler NamedScriptUpdate;

        private void OnUpdateNamedScripts(aaNamedScriptEventArgs nsArgs)
        {
            // No event is raised when nobody subscribed or when the args are null; the only caller
            // always passes a new instance.
            if (this.NamedScriptUpdate != null && nsArgs != null)
            {
                NamedScriptUpdate(this, nsArgs);
            }
        }
        #endregion Delegates and Events

        #region private fields
        // Name of the predefined scripts in the UI
        private string PredefinedScriptName = aaGraphicEditorResource.GetString("ContainerScript.PredefineTittle");
        /// <summary>
        /// Owned by the form: created in the constructor, assigned as the form font, and disposed
        /// in Dispose after the form font has been reset.
        /// </summary>
        private Font m_uiFont;

        /// <summary>
        ///  list of predefined scripts
        /// </summary>
        private System.Collections.SortedList m_PredefinedScriptList = null;
        /// <summary>
        ///  list of named scripts
        /// </summary>
        private System.Collections.SortedList m_NamedScripts = null;

        /// <summary>
        /// The caller's own list, kept by reference and rewritten in place by UpdateNamedScripts
        /// after OK; its keys are script names as stored, while m_NamedScripts uses upper-cased
        /// names, so the two lists are looked up differently.
        /// </summary>
        private System.Collections.SortedList m_OriginalNamedScripts = null;

        /// <summary>
        /// Every Compile call in this form, for both predefined and named scripts, uses this
        /// compiler with m_graphicElement as context.
        /// </summary>
        private aaExpressionClientScriptCompiler m_compiler;

        /// <summary>
        /// Local copy of the _master of this instance
        /// </summary>
        private aaGraphicElement m_graphicElement;

        private IaaServices m_services;

        private aaGalaxyBrowserInitialization m_galaxyBrowserInit;
        /// <summary>
        /// Drives UpdateReadOnlyStatus, is passed to the named editor control, and is read back by
        /// the controls through IsReadOnly.
        /// </summary>
        private bool m_readOnly;
        /// <summary>
        /// False until the OK path finishes merging and raising the event; Cancel, the No answer of
        /// the error prompt and closing the window leave it false.
        /// </summary>
        private bool m_IsOK = false;
        // The image shown when the left pane is collapsed
        private Image m_collapseImage;

        // The image shown when the left pane is expanded
        private Image m_expandImage;

        // used to keep track of the item that is selected in the list view
        private int m_currentSelectedItem = -1;

        // Format string for the scripts count label
        private string m_ScriptsCountFormatString;

        // Used to extract script icons (for dialog TitleBar)
        private ImageList m_iconImageList;

        /// <summary>
        /// Both groups are created lazily by AddGroupsToList and reused across every list rebuild;
        /// ScriptTypeToGroup puts the predefined entry in the first and named scripts in the
        /// second.
        /// </summary>
        protected System.Windows.Forms.ListViewGroup m_groupVisualization;
        protected System.Windows.Forms.ListViewGroup m_groupInteraction;

        /// <summary>
        /// Replaced in InitializeControls by image lists loaded from resources; row images are
        /// picked from the small list and the header icon from the large list by the indexes that
        /// GetImageIndex and UpdateLargeIcon compute.
        /// </summary>
        protected System.Windows.Forms.ImageList m_imageList;
        protected System.Windows.Forms.ImageList m_imageListLarge;

        // Create a timer for Sorting
        private Timer m_SortTimer = null;

        // Marks whether we are in the middle of changing the scripts view mode
        private bool m_ChangingCategoryView = false;

        /// <summary>
        /// Fetched from or created in the element's shared ambient data in
        /// InitializeContainerScript and filled again in SavePreferences when the dialog closes.
        /// </summary>
        private aaContainerScriptPreferences m_preferences;

        // defines if the view of the list view control, one
        // contains named script only, the other contains a categorized list.
        protected bool m_categorizedView = true;
        #endregion private fields

        #region public methods

        #region public constructor
        /// <summary>
        /// The order here matters: InitializeComponent must create the child controls before
        /// anything configures them, the named scripts are cloned and compiled before
        /// InitializeControls, and the count label text is captured only after the designer set it.
        /// </summary>
        public aaContainerScriptEditor(IaaServices services, 
                                        aaExpressionClientScriptCompiler compiler, 
                                        SortedList PredefinedScript, 
                                        aaGraphicContainer OwningContainer, 
                                        aaGraphicElement graphicElement, 
                                        aaGalaxyBrowserInitialization galaxyBrowserInit, 
                                        bool readOnly) 
        {
            InitializeComponent();

            // Disable validation during this section since this is done as an explicit step by the user
            aaGraphicContainer.IsTagValidationRequired = false;

            // Setting the font on the form lets child controls that do not set their own font
            // inherit Tahoma 8.
            m_uiFont = new Font("Tahoma", 8);
            this.Font = m_uiFont;

            this.m_compiler = compiler;

            m_graphicElement = graphicElement;

            // When the element has a parent container, the parent replaces it as compile context
            // and ambient-data owner; a null element stays null, and GraphicAttributeMgr
            // dereferences it without a null check.
            if( null != graphicElement ) 
            {
                aaGraphicElement parentContainer = graphicElement.ParentContainer;
                if( null != parentContainer )
                {
                    m_graphicElement = parentContainer;
                }
            }

            this.m_services = services;
            this.m_galaxyBrowserInit = galaxyBrowserInit;
            this.m_readOnly = readOnly;

            // The predefined control gets null as its second Initialize argument while the named
            // control gets the read-only flag; both receive this form as their editor.
            this.m_PredefinedScriptControl.Initialize(this, null);
            this.m_PredefinedScriptControl.Services = this.Services;

            this.m_aaNamedScriptEditorControl.Initialize(this, readOnly);
            this.m_aaNamedScriptEditorControl.Services = this.Services;
            this.m_PredefinedScriptControl.HideShortcutKeys();

            // The predefined list is kept by reference, so the predefined control and
            // ClearPredefinedScripts work directly on the caller's list rather than on a copy.
            this.m_PredefinedScriptControl.InitializeTriggerType(PredefinedScript);
            this.m_PredefinedScriptList = PredefinedScript;

            m_IsOK = false;
            // Named scripts are loaded only when the owning container is an
            // aaSymbolDisplayContainerBase; otherwise m_NamedScripts stays null and every
            // named-script path below returns early on that null.
            aaSymbolDisplayContainerBase scriptContainer = OwningContainer as aaSymbolDisplayContainerBase;
            if (scriptContainer != null)
            {
                this.InitializeNamedScript(scriptContainer.NamedScripts);
            }
            // Must run after InitializeNamedScript because it ends with DisableEnableControls,
            // which enables Delete only when named scripts already exist.
            this.InitializeControls();
            
            // The designer text of the count label becomes the format string that the selection
            // handler fills with the 1-based position and the total row count.
            m_ScriptsCountFormatString = this.m_countLabel.Text;

            // initialize the current selected item
            this.m_currentSelectedItem = -1;

            // The list is filled and preferences are restored in the Load handler, not here, so
            // the form's size and location are applied just before it first shows.
            this.Load += new System.EventHandler(aaContainerScriptEditor_Load);
            this.m_listviewScripts.Resize += new EventHandler(m_listviewScripts_Resize);
            this.m_listviewScripts.KeyDown +=new KeyEventHandler(m_listviewScripts_KeyDown);

            // Makes Escape act like the Cancel button, which restores tag validation and closes.
            this.CancelButton = m_buttonCancel;
        }
        #endregion

        #region public Properties

        /// <summary>
        /// Gets or sets whether or not the view of the ListVew displays categorized headers or not
        /// </summary>
        public bool CategorizedView
        {
            // Categorized view shows groups with no sorting, so rows keep insertion order:
            // predefined entry first, then named scripts in key order. The alphabetical view hides
            // groups and sorts all rows ascending by text.
            set
            {
                // This flag is necessary to prevent a bug caused when we sort the items by changing
                // the sorting from Ascending to none and then to Ascending, the LabelAfterEdit event
                // gets hit for the edit box control, causing this item to get entered on the list items
                // one more time
                this.m_ChangingCategoryView = true;

                this.m_categorizedView = value;

                // Set the buttons based on the current state of this option
                this.m_buttonCategoryView.Checked = this.m_categorizedView;
                this.m_buttonAlphabeticalView.Checked = !this.m_categorizedView;

                // check whether we previously had the Categorized View
                this.m_listviewScripts.ShowGroups = this.m_categorizedView;

                // Sorting is None in grouped mode, so the groups alone decide placement;
                // alphabetical mode uses ListView text sorting instead.
                if (this.m_categorizedView)
                {
                    this.m_listviewScripts.Sorting = System.Windows.Forms.SortOrder.None;
                }
                else
                {
                    this.m_listviewScripts.Sorting = System.Windows.Forms.SortOrder.Ascending;
                }
                // Cleared only after Sorting has been set, so any AfterLabelEdit raised by the
                // re-sort sees the flag set and shows no empty-name message.
                this.m_ChangingCategoryView = false;
            }
            get
            {
                return this.m_categorizedView;
            }
        }

        /// <summary>
        /// Gets the Expression Compiler
        /// </summary>
        public aaExpressionClientScriptCompiler Compiler
        {
            get
            {
                return this.m_compiler;
            }
        }

        /// <summary>
        /// Gets the GraphicAttributeManager 
        /// </summary>
        public aaGraphicAttributeManager GraphicAttributeMgr
        {
            get
            {
                // Returns null when the element has no attribute manager, so callers must handle
                // null.
                if (this.m_graphicElement.HasGraphicAttributeMgr)
                {
                    return this.m_graphicElement.GraphicAttributeMgr;
                }
                else
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// The ToolTip used by this control and its children
        /// </summary>
        public System.Windows.Forms.ToolTip ToolTip
        {
            get
            {
                return this.m_toolTip;
            }
        }

        /// <summary>
        /// Gets the associated graphic element
        /// </summary>
        public aaGraphicElement GraphicElement 
        {
            get
            {
                return this.m_graphicElement;
            }
        }

        /// <summary>
        /// Gets the ReadOnly state of the graphic element. 
        /// </summary>
        public bool IsReadOnly
        {
            get
            {
                return this.m_readOnly;
            }
        }

        /// <summary>
        /// Gets the initialization data to establish connections to the galaxy browser and platform at design time in 
        /// separate unique connections from the client in the IDE.
        /// </summary>
        public aaGalaxyBrowserInitialization GalaxyBrowserInit
        {
            get
            {
                return this.m_galaxyBrowserInit;
            }
        }

        /// <summary>
        /// Collapsing Panel1 hides the whole script list; callers must also call
        /// UpdateCollapseButtonImage so the toggle image and tooltip match the new state.
        /// </summary>
        public bool LeftPaneCollapsed
        {
            set
            {
                // Set the panel1 visibility
                this.m_splitPrimaryContainer.Panel1Collapsed = value;
            }
            get
            {
                return this.m_splitPrimaryContainer.Panel1Collapsed;
            }
        }

        //
        // One of the functions required to satisfy the IAnimationEditor interface, but 
        // only makes sense in the context of animation scripts, so these are no-ops here
        //

        /// <summary>
        ///  Not Implemented for this editor.
        /// </summary>
        public void ErrorStateChanged(bool recompile)
        { }

        /// <summary>
        /// Not implemented for this editor.
        /// </summary>
        public void ClearCurrentAnimation()
        { }

        /// <summary>
        /// Not Implemented for this editor.
        /// </summary>
        public void ValidateCurrentAnimation()
        { }

        /// <summary>
        /// Not Implemented for this editor.
        /// </summary>
        public void UpdateAnimationDescription()
        { }

        /// <summary>
        /// Gets the services associated with this editor
        /// </summary>
        public IaaServices Services
        {
            get
            {
                return this.m_services;
            }
        }

        public bool IsOK
        {
            get
            {
                return m_IsOK;
            }
        }

        #endregion

        #endregion // public methods

        /// <summary>
        /// InternalDispose runs regardless of the disposing flag, so the local named-script clones
        /// are always disposed; the form font is reset to the ambient font before m_uiFont is
        /// disposed.
        /// </summary>
        protected override void 
        Dispose(bool disposing)
        {
            if( disposing && components != null )
            {
                components.Dispose();
            }
            this.InternalDispose();

            base.Dispose(disposing);

            this.ResetFont();
            if (m_uiFont != null)
            {
                m_uiFont.Dispose();
                m_uiFont = null;
            }
        }

        #region private methods
        /// <summary>
        /// Disposes only the clones still held in m_NamedScripts; after OK, UpdateNamedScripts has
        /// removed the clones it merged or handed over to the caller's list, so those are not
        /// disposed here.
        /// </summary>
        private void InternalDispose()
        {
            // Disposing of the Sort Timer
            if (this.m_SortTimer != null)
            {
                this.m_SortTimer.Dispose();
                this.m_SortTimer = null;
            }

            //dispose of the named scripts so cloned scripts will release their referenced GA's
            if (this.m_NamedScripts != null)
            {
                // Each clone is disposed before the list is cleared, so the attribute references
                // they hold are released together.
                foreach (aaNamedScript script in this.m_NamedScripts.Values)
                    script.Dispose();

                this.m_NamedScripts.Clear();
            }
        }

        // Event handler that handles the F2 key press to move into Edit mode for 
        // Named Scripts
        private void m_listviewScripts_KeyDown(object sender, KeyEventArgs e)
        {
            // Initiate editing only on an F2
            if(e.KeyCode == Keys.F2)
            {
                // m_currentSelectedItem is the row index stored by SelectedIndexChanged; -1 means
                // no row has been selected yet, so F2 does nothing.
                if (m_currentSelectedItem >= 0)
                {
                    // Get the first item from the selected items
                    ListViewItem item = m_listviewScripts.Items[m_currentSelectedItem];

                    // Detect the type of script selected
                    aaContainerScriptType scriptType = (aaContainerScriptType)item.Tag;

                    // Only named scripts can be renamed, and only while LabelEdit is on;
                    // UpdateReadOnlyStatus turns LabelEdit off for read-only editors.
                    if ((scriptType == aaContainerScriptType.Named) && (m_listviewScripts.LabelEdit))
                    {
                        // Initiate Label edit on the Named Script
                        m_listviewScripts.Items[m_currentSelectedItem].BeginEdit();
                    }
                }
            }
        }

        /// <summary>
        /// Runs once per Start because it stops the timer first, then toggles Sorting off and on,
        /// which makes the ListView sort its rows again by their edited text.
        /// </summary>
        private void SortItem_Timer(Object myObject, EventArgs myEventArgs)
        {
            //Stop the timer.
            if (this.m_SortTimer != null)
            {
                this.m_SortTimer.Stop();
            }
            // Trigger the Sorting here, so that the Items are sorted after a new item is added
            // This generates the ItemAfterLabelEdit event for the Edit box control on the ListItem
            // In the Event handler, we do not add the Label edited item to the Named Scripts List since
            // we are setting the Sorting property to None and then to Ascending, so we clean add
            // that item to the list in some other function
            m_listviewScripts.Sorting = System.Windows.Forms.SortOrder.None;
            // In categorized view the timer is never started, so this re-sort happens only in
            // alphabetical view.
            m_listviewScripts.Sorting = System.Windows.Forms.SortOrder.Ascending;
        }

        /// <summary>
        /// Keeps the single name column exactly as wide as the list control whenever the control is
        /// resized.
        /// </summary>
        private void m_listviewScripts_Resize(object sender, EventArgs e)
        {
            m_listviewScripts.Columns[0].Width = m_listviewScripts.Width;
        }

        // Event Handler for the Add (Named Script) button
        private void m_buttonAdd_Click(object sender, System.EventArgs e)
        {
            // A blank named row is appended and put straight into label edit; the script itself is
            // created only in AfterLabelEdit once a valid name is typed, and cancelling the edit
            // removes the row again.
            ListViewItem newItem = AddScriptToList(aaContainerScriptType.Named, "", false);
            if (newItem != null)
            {
                newItem.Selected = true;
                newItem.BeginEdit();
            }
        }

        // Event Handler for the Delete (Named Script) button
        private void m_buttonDelete_Click(object sender, System.EventArgs e)
        {
            // Exceptions anywhere in the delete are caught and ignored, leaving the list as it was
            // with no message.
            try
            {
                if (m_currentSelectedItem == -1)
                {
                    // If there is no valid item selected in the listview then return
                    return;
                }

                // Get the selcted Item from the list
                ListViewItem item = m_listviewScripts.Items[m_currentSelectedItem];
                aaContainerScriptType scriptType = (aaContainerScriptType)item.Tag;

                // The predefined entry can never be deleted; the user is told so and nothing
                // changes.
                if (scriptType == aaContainerScriptType.Predefined)
                {
                    System.Windows.Forms.MessageBox.Show(aaGraphicEditorResource.GetString("ContainerScriptEditor.CannotDeletePredefinedScript"), this.Text, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
                else
                {
                    //Warning Message to be displayed
                    DialogResult rs = MessageBox.Show(string.Format(aaGraphicEditorResource.GetString("ScriptEditor.DeleteMessage"), item.Text), this.Text, MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button2);
                    // The default button is No, so pressing Enter on the prompt does not delete.
                    if (rs == DialogResult.Yes)
                    {

                        // The lookup uses the upper-cased row text, the same form in which every
                        // key of m_NamedScripts is stored.
                        if ((this.m_NamedScripts != null) && m_NamedScripts.Contains(item.Text.ToUpper()))
                        {
                            aaNamedScript script = m_NamedScripts[item.Text.ToUpper()] as aaNamedScript;
                            //dispose of the named script so cloned scripts will release their referenced GA's
                            script.Dispose();

                            // The key is removed after the clone has been disposed, so the deleted
                            // script is no longer part of any later compile or merge.
                            m_NamedScripts.Remove(item.Text.ToUpper());

                            // The rebuild selects the first row, which raises the selection
                            // handler; afterwards the named editor is detached so it no longer
                            // shows the deleted script.
                            RefreshScriptList();
                            m_aaNamedScriptEditorControl.NamedScript = null;
                            DisableEnableControls();
                        }
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Runs just before the form first shows. It fills the list, restores the saved size, view
        /// mode and panel states, then gives the predefined control its symbol compile context and
        /// element.
        /// </summary>
        private void aaContainerScriptEditor_Load(object sender, System.EventArgs e)
        {
            this.RefreshScriptList();
            InitializeContainerScript();

            // set the compiler context
            this.m_PredefinedScriptControl.SetScriptMetaData(aaCompileContext.SymbolContext, m_graphicElement);
        }
        #endregion private methods

        #region helpers
        /// <summary>
        /// Event handler called before the Name of a script is modified.
        /// Editing of the predefined scripts name is cancelled here
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void listviewScripts_BeforeLabelEdit(object sender, LabelEditEventArgs e)
        {
            // Tag holds the aaContainerScriptType set in AddScriptToList; cancelling here keeps
            // the predefined entry's title from ever being edited.
            aaContainerScriptType type = (aaContainerScriptType)this.m_listviewScripts.Items[e.Item].Tag;
            if (type == aaContainerScriptType.Predefined)
            {
                e.CancelEdit = true;
                return;
            }
        }

        /// <summary>
        /// Event handler called after the Name of a script is modified.
        /// The name is validated here
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void listviewScripts_AfterLabelEdit(object sender, LabelEditEventArgs e)
        {
            // Without a named-script list there is nothing to create or rename, so every label
            // edit is ignored and the new text is applied as typed.
            if (m_NamedScripts == null) return;

            ListViewItem item = m_listviewScripts.Items[e.Item];

            // During AfterLabelEdit the row still has its old text and e.Label has the new one.
            // Text not found as a key means a freshly added blank row, handled here by creating a
            // script; the else branch renames an existing script.
            if (!m_NamedScripts.Contains(item.Text.ToUpper()))
            {
                // Item is not there in the list
                if (e.Label != null)
                {
                    string newName = e.Label;

                    // An empty label means the user cleared the text. The message and reopened
                    // edit are skipped while the view mode is changing, because that re-sort also
                    // raises this event.
                    if ((newName == null) || (newName.Length < 1))
                    {
                        e.CancelEdit = true;

                        if (this.m_ChangingCategoryView == false)
                        {
                            System.Windows.Forms.MessageBox.Show(aaGraphicEditorResource.GetString("ContainerScriptEditor.EmptyScriptName"), this.Text, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

                            // set up ListViewItem to allow editing of Named Script name
                            this.m_listviewScripts.Items[e.Item].BeginEdit();
                        }
                    }
                    else
                    {
                        string errorMessage = null;
                        // A valid name creates the script under the typed name, shows the named
                        // editor and refreshes Delete; in alphabetical view the 50 ms timer
                        // re-sorts the new row into place after the edit has ended.
                        if (IsNameValid(newName, out errorMessage))
                        {
                            CreateNamedScript(newName);

                            DisableEnableScriptControl(aaContainerScriptType.Named);
                            DisableEnableControls();

                            // update name if valid name entered
                            this.m_rightName.Text = newName;

                            // Since the user can go and edit the name without saving the script,
                            // it should look the same, the Named script should appear in the list view
                            // Currently we do this only if we are not in Categorized View because in 
                            // categorized view the script is itself added with the name "".
                            if (this.CategorizedView == false)
                            {
                                // The timer exists once InitializeControls has run; the null check
                                // only guards against editing before that point.
                                if (m_SortTimer != null)
                                {
                                    m_SortTimer.Start();
                                }
                            }
                        }
                        else
                        {
                            // Raise Alert message
                            System.Windows.Forms.MessageBox.Show(errorMessage, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

                            // can't allow add, set up ListViewItem to allow editing of Named Script name
                            e.CancelEdit = true;
                            // The edit is cancelled and reopened at once, so the user stays on the
                            // same row until a valid name is typed or Escape cancels it, which
                            // then removes the row.
                            m_listviewScripts.Items[e.Item].Selected = true;
                            m_listviewScripts.Items[e.Item].BeginEdit();
                        }
                    }
                }
                else // null
                {
                    // user has cancelled edit, so remove this item from list.
                    e.CancelEdit = true;
                    // A null label means the edit was cancelled; the placeholder row is removed
                    // and the last remaining row is selected.
                    this.m_listviewScripts.Items.RemoveAt(e.Item);
                    this.m_listviewScripts.Items[this.m_listviewScripts.Items.Count - 1].Selected = true;
                }
            }
            else
            {
                // Item is already there, user renaming a existing item
                string newName = e.Label;

                // For an existing script a null label means the rename was cancelled, so the old
                // name stays.
                if (newName == null)
                {
                    e.CancelEdit = true;
                }
                else
                {
                    // An empty rename is refused and the row keeps its previous text.
                    if (newName == "")
                    {
                        System.Windows.Forms.MessageBox.Show(aaGraphicEditorResource.GetString("ContainerScriptEditor.EmptyScriptName"), this.Text, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

                        // can't allow add
                        e.CancelEdit = true;
                    }
                    else
                    {
                        // if new name is the same as the old name, ignore compare change from lower to upper case.
                        ListView.SelectedListViewItemCollection selectedItem = m_listviewScripts.SelectedItems;
                        // Compared with the selected row's text ignoring case. A case-only change,
                        // e.g. Foo to FOO, compares equal, so validation and re-keying are
                        // skipped: the script keeps its Name while the row shows the new text.
                        // Validation would otherwise reject FOO as a duplicate of the script's own
                        // key.
                        if (CultureInfo.CurrentCulture.CompareInfo.Compare(selectedItem[0].Text, newName, CompareOptions.IgnoreCase) != 0)
                        {
                            string errorMessage = null;
                            if (IsNameValid(newName, out errorMessage))
                            {
                                // This is taken from AddScriptToList
                                aaNamedScript script = this.m_NamedScripts[item.Text.ToUpper()] as aaNamedScript;
                                // The script object is kept and only re-keyed: renamed, removed
                                // under its old upper-cased key and added under the new one, which
                                // keeps the upper-cased-key rule of m_NamedScripts.
                                script.Name = e.Label;
                                m_NamedScripts.Remove(item.Text.ToUpper());
                                m_NamedScripts.Add(e.Label.ToUpper(), script);

                                // As for new scripts, only alphabetical view needs the delayed
                                // re-sort after a rename.
                                if (this.CategorizedView == false)
                                {
                                    if (this.m_SortTimer != null)
                                    {
                                        this.m_SortTimer.Start();
                                    }
                                }
                            }
                            else
                            {
                                // Raise Alert message
                                System.Windows.Forms.MessageBox.Show(errorMessage, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

                                // can't allow add, set up ListViewItem to allow editing of Named Script name
                                e.CancelEdit = true;
                                this.m_listviewScripts.Items[e.Item].Selected = true;
                                this.m_listviewScripts.Items[e.Item].BeginEdit();
                            }
                        }
                    }
                }
            }
        }

        // Event Handler for the Categorized view button
        private void m_buttonCategoryView_Click(object sender, System.EventArgs e)
        {
            this.CategorizedView = true;
            this.RefreshScriptList();
        }

        // Event Handler for the Alphabetical view button
        private void m_buttonAlphabeticalView_Click(object sender, System.EventArgs e)
        {
            this.CategorizedView = false;
            this.RefreshScriptList();
        }

        // Event Handler for the OK button
        private void m_buttonOK_Click(object sender, System.EventArgs e)
        {
            // The predefined control's edits are pushed into its scripts first, so the compile
            // below sees the latest text.
            m_PredefinedScriptControl.SaveCurrentScript();
            bool predefinedHasErrors = CompilePredefinedScripts();

            string message = aaGraphicEditorResource.GetString("ScriptEditor.ConfigError");
            string caption = this.Text;
            bool hasErrors = false;

            // Always turn tag validation back on when leaving this dialog.
            aaGraphicContainer.IsTagValidationRequired = true;

            // Either a failed trigger-period check in the predefined control or any predefined
            // compile error marks the dialog as having errors.
            if (!m_PredefinedScriptControl.ValidateTriggerPeriodUIControl() | predefinedHasErrors)
            {
                hasErrors = true;
            }

            if (isNamedScriptsHasError())
            {
                hasErrors = true;
            }

            if (hasErrors)
            {
                // Yes saves despite the errors, No closes without saving, and Cancel keeps the
                // dialog open; Yes is the default button.
                DialogResult result = System.Windows.Forms.MessageBox.Show(message, caption, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                if (result == DialogResult.Cancel)
                {
                    // stay in the dialog and show the errors
                    UpdateSmallIcon();
                    // Staying open refreshes the error icons of named rows and revalidates the
                    // selected row, so the user can see which scripts failed.
                    ValidateCurrentItem(m_currentSelectedItem);
                    return;
                }

                // Closing here leaves m_IsOK false and writes nothing back; tag validation was
                // already switched back on above.
                if (result == DialogResult.No)
                {
                    // leave without saving
                    this.Close();
                    return;
                }
            }

            // The merge runs before the event, so subscribers receive the caller's list already
            // holding the compiled scripts.
            UpdateNamedScripts();

            aaNamedScriptEventArgs nsArgs = new aaNamedScriptEventArgs(m_OriginalNamedScripts, NSAction.NamedScriptsSave);
            OnUpdateNamedScripts(nsArgs);

            this.Close();
            // IsOK becomes true only on this path, after the merge and the event have completed.
            m_IsOK = true;
        }

        // Event Handler for the Cancel button
        private void m_buttonCancel_Click(object sender, System.EventArgs e)
        {
            // Cancel writes nothing back; the local clones stay in m_NamedScripts until
            // InternalDispose releases them.
            aaGraphicContainer.IsTagValidationRequired = true;
            this.Close();
        }

        // Event Handler for the Clear button
        private void m_buttonClear_Click(object sender, System.EventArgs e)
        {
            try
            {
                if (m_currentSelectedItem == -1)
                {
                    // If there is no valid item selected in the listview then return
                    return;
                }

                ListViewItem item = m_listviewScripts.Items[m_currentSelectedItem];
                aaContainerScriptType scriptType = (aaContainerScriptType)item.Tag;

                // Clearing the predefined entry resets its icons to the no-error images and
                // replaces all three of its scripts with fresh empty ones in the caller's list.
                if (scriptType == aaContainerScriptType.Predefined)
                {
                    item.ImageIndex = GetImageIndex(scriptType, false);
                    UpdateLargeIcon(scriptType, false);
                    m_PredefinedScriptControl.Clear();
                    ClearPredefinedScripts();
                }
                else if ((m_NamedScripts != null) && m_NamedScripts.Contains(item.Text.ToUpper()))
                {
                    // A named script is reset in place and revalidated through the editor, so its
                    // icons show the result of validating the default values.
                    aaNamedScript script = m_NamedScripts[item.Text.ToUpper()] as aaNamedScript;
                    script.ResetDefaultValues();
                    m_aaNamedScriptEditorControl.NamedScript = script;
                    m_aaNamedScriptEditorControl.ValidateScript();
                    item.ImageIndex = GetImageIndex(scriptType, script.hasError);
                    UpdateLargeIcon(scriptType, script.hasError);
                }
            }
            catch
            {
            }
        }
        #endregion helpers

        /// <summary>
        /// Runs last in InitializeControls, after Add was enabled there, so read-only mode
        /// overrides that setting.
        /// </summary>
        private void UpdateReadOnlyStatus()
        {
            // If the form is read only
            if (this.m_readOnly)
            {
                // Do not allow editing the list of Named Scripts
                this.m_listviewScripts.LabelEdit = false;

                // NOTE
                // We need to add other functions like Add Delete and Clear here
                // if any additional functional requirement is added to the item
                // but do not have he access to any methods that can set groups on those controls

                this.m_buttonAdd.Enabled = false;
                // Delete, Validate and Clear are disabled along with Add, and OK is disabled too,
                // so a read-only editor can only be left through Cancel.
                this.m_buttonDelete.Enabled = false;
                this.m_buttonValidate.Enabled = false;
                this.m_buttonClear.Enabled = false;

                //during code reviewing we found there is a path to modify predefined script by using
                //shift instead of tab, then soave
                this.m_buttonOK.Enabled = false;
            }
        }

        /// <summary>
        /// Only clones are put in the local list, keyed by upper-cased name, so edits never touch
        /// the caller's objects until OK; isOriginal marks clones that have a counterpart in the
        /// caller's list.
        /// </summary>
        private void InitializeNamedScript(SortedList NamedScripts)
        {
            if (NamedScripts != null)
            {
                this.m_OriginalNamedScripts = NamedScripts;

                // m_NamedScripts is assigned only here, so it is non-null exactly when the caller
                // supplied a named-script list.
                this.m_NamedScripts = new System.Collections.SortedList();

                // Add items to ListView
                foreach (aaNamedScript script in NamedScripts.Values)
                {
                    //clone to avoid changes only applied to local list
                    aaNamedScript script1 = script.Clone() as aaNamedScript;
                    script1.isOriginal = true;
                    // Two caller names that differ only in case map to the same upper-cased key,
                    // and SortedList.Add throws on a duplicate key.
                    this.m_NamedScripts.Add(script.Name.ToUpper(), script1);
                }

                // compile the cloned scripts so their error state is known
                this.CompileNamedScripts();
            }
        }

        /// <summary>
        /// Merge on OK. Each clone that came from the caller and whose name is still found in the
        /// caller's list has its data copied onto the original, which is then taken out of that
        /// list, and the clone is disposed. New or renamed clones are carried over as they are.
        /// Originals still left in the caller's list have been deleted or renamed here and are
        /// disposed. The caller's list is then refilled, each script compiled against the element.
        /// </summary>
        private void UpdateNamedScripts()
        {
            // Code will only call this function if OK button was clicked.
            // update original with local copy

            if (this.m_NamedScripts != null)
            {
                // for existing original, fill value, compile, write back to same original
#region NEW

                ArrayList removedScripts = new ArrayList();

                // use local sorting list to fill back to original after compile value change
                System.Collections.SortedList sortedList = new System.Collections.SortedList();

                foreach (aaNamedScript cloneScript in this.m_NamedScripts.Values)
                {
                    // Always true here, since m_NamedScripts is only created when the caller's
                    // list was given.
                    if (null != this.m_OriginalNamedScripts)
                    {
                        // The lookup uses the script's Name as stored, the same key form this
                        // method writes back. A clone renamed from Foo to Bar is not found under
                        // Bar and is carried over as a new script, while the original Foo is left
                        // behind and disposed below.
                        if ((this.m_OriginalNamedScripts.Contains(cloneScript.Name)) && cloneScript.isOriginal)
                        {
                            // only change original data and fields are necessary
                            aaNamedScript originalScript = this.m_OriginalNamedScripts[cloneScript.Name] as aaNamedScript;

                            // The original object is updated field by field, then moved into the
                            // collected list and removed from the caller's list, so only deleted
                            // or renamed originals remain there for disposal.
                            if (null != originalScript)
                            {
                                // only change values
                                originalScript.Expression.ExpressionString = cloneScript.Expression.ExpressionString;
                                originalScript.Expression.ExpressionType = cloneScript.Expression.ExpressionType;
                                
                                // Editing the script in container script dialog is not supported for MXScripts
                                // as of now, hence the ScriptType will always be remain as as.ClientScript
                                originalScript.Script.ScriptType = cloneScript.Script.ScriptType;
                                originalScript.Script.ScriptText = cloneScript.Script.ScriptText;
                                originalScript.DeadBand = cloneScript.DeadBand;
                                originalScript.NamedScriptID = cloneScript.NamedScriptID;
                                // The trigger period is copied only when frequency is enabled on
                                // the clone; otherwise the original keeps its earlier period.
                                if (cloneScript.Script.isFrequencyEnabled)
                                    originalScript.Script.TriggerPeriod = cloneScript.Script.TriggerPeriod;

                                // refill referenced data , deep copy
                                // refill script's referenced data
                                if (((aaExpression)cloneScript.Script).ReferenceDataList != null)
                                {
                                    // References are cloned one by one, so the original does not
                                    // share aaDataSource objects with the clone that is disposed
                                    // further down.
                                    int iScriptReferenceCount = ((aaExpression)cloneScript.Script).ReferenceDataList.Count;
                                    ArrayList newScriptReferenceList = new ArrayList();

                                    for (int iScriptReference = 0; iScriptReference < iScriptReferenceCount; iScriptReference++)
                                    {
                                        aaDataSource newRef = ((aaExpression)cloneScript.Script).ReferenceDataList[iScriptReference] as aaDataSource;
                                        newScriptReferenceList.Add(newRef.Clone());
                                    }

                                    ((aaExpression)originalScript.Script).SetReferenceList(newScriptReferenceList);
                                }

                                // refill auto-generated script's referenced data
                                if (cloneScript.Expression.ReferenceDataList != null)
                                {
                                    // Same deep copy for the expression's own reference list, with
                                    // the clone's list replacing the original's.
                                    int iScriptReferenceCount = cloneScript.Expression.ReferenceDataList.Count;
                                    ArrayList newScriptReferenceList = new ArrayList();

                                    for (int iScriptReference = 0; iScriptReference < iScriptReferenceCount; iScriptReference++)
                                    {
                                        aaDataSource newRef = cloneScript.Expression.ReferenceDataList[iScriptReference] as aaDataSource;
                                        newScriptReferenceList.Add(newRef.Clone());
                                    }

                                    // Both reference lists are replaced only when the clone has
                                    // one; a null list on the clone leaves the original's
                                    // references untouched.
                                    originalScript.Expression.SetReferenceList(newScriptReferenceList);
                                }

                                // fill into sorted list to keep original list's order
                                sortedList.Add(originalScript.Name, originalScript);
                                // node in clone list
                                this.m_OriginalNamedScripts.Remove(originalScript.Name);
                                // keep removed clone
                                removedScripts.Add(cloneScript);
                            }
                        }
                        else
                        {
                            // only copy
                            sortedList.Add(cloneScript.Name, cloneScript);
                        }
                    }
                }

                // move nodes in list to removed list
                foreach (aaNamedScript oneScript in removedScripts)
                {
                    // Clones whose data went into an original are removed by upper-cased key and
                    // disposed; new and renamed clones stay in m_NamedScripts until they are
                    // handed over in the final loop.
                    this.m_NamedScripts.Remove(oneScript.Name.ToUpper());

                    //dispose of the cloned script so cloned scripts will release their referenced GA's
                    oneScript.Dispose();
                }
                // From here on the caller's list holds only the originals that were not matched by
                // any clone.
                removedScripts.Clear();

                // release the old script list completely when ok is clicked
                foreach (aaNamedScript scriptInOldList in this.m_OriginalNamedScripts.Values)
                {
                    //dispose of the named script so cloned scripts will release their referenced GA's
                    scriptInOldList.Dispose();
                }

                // The caller's SortedList object itself is kept and refilled, so code holding a
                // reference to it sees the new content.
                this.m_OriginalNamedScripts.Clear();

                // compile new scripts
                foreach (aaNamedScript script in sortedList.Values)
                {
                    // Compile results are not checked here; errors were already reported through
                    // the prompt in the OK handler.
                    script.Compile(m_compiler, this.m_graphicElement, new aaCompiledData(false));
                    // Re-added under plain Name, the same key form that the Contains lookup above
                    // expects.
                    this.m_OriginalNamedScripts.Add(script.Name, script);
                    // The caller's list now owns this script, so the local list lets go of it.
                    this.m_NamedScripts.Remove(script.Name.ToUpper());
                }

                // release sorted list
                sortedList.Clear();
#endregion
            }
        }

        /// <summary>
        /// Only error images are set: each row whose named script reports an error gets the error
        /// image. Rows are matched by exact culture comparison of row text and script name, and
        /// rows without errors keep their current image.
        /// </summary>
        private void UpdateSmallIcon()
        {
            if (null != this.m_NamedScripts && m_NamedScripts.Count > 0)
            {
                foreach (aaNamedScript script in this.m_NamedScripts.Values)
                {
                    if (script.hasError)
                    {
                        if (this.m_listviewScripts.Items != null)
                        {
                            foreach (System.Windows.Forms.ListViewItem anItem in this.m_listviewScripts.Items)
                            {
                                // A row whose text differs only in case from its script's Name, as
                                // after a case-only rename, is not matched.
                                if (CultureInfo.CurrentCulture.CompareInfo.Compare(anItem.Text, script.Name, CompareOptions.None) == 0)
                                {
                                    aaContainerScriptType type = (aaContainerScriptType)anItem.Tag;
                                    anItem.ImageIndex = GetImageIndex(type, script.hasError);
                                }
                            }
                        }
                    }
                }
            }
        }

        // validates the current item in the listView control
        private void ValidateCurrentItem(int itemIndex)
        {
            // Exceptions are caught and ignored, so a failed validation leaves the icons as they
            // were.
            try
            {
                // The index must name an existing row; -1 or an index past the last row returns
                // quietly.
                if (itemIndex == -1 || itemIndex > m_listviewScripts.Items.Count - 1)
                {
                    // If there is no valid item selected in the listview then return
                    return;
                }

                // Get the selcted Item from the list
                ListViewItem item = m_listviewScripts.Items[itemIndex];
                aaContainerScriptType scriptType = (aaContainerScriptType)item.Tag;

                bool isInError = false;
                // For the predefined entry the icons are set inside the branch and then set again
                // with the same value after it.
                if (scriptType == aaContainerScriptType.Predefined)
                {
                    m_PredefinedScriptControl.SaveCurrentScript();

                    // Associate the controls in the predefined script control 
                    // with the proper scripts so they show up correctly in the UI.
                    m_PredefinedScriptControl.ValidateCurrentScript();
                    
                    // The results of the validate are not retrievd here, because
                    // they had just been set in the script editor control, 
                    // immediately above this call

                    // Recompute the compiled state of the predefined scripts
                    isInError = CompilePredefinedScripts();

                    // Set the smalll icon
                    item.ImageIndex = GetImageIndex(scriptType, isInError);
                    UpdateLargeIcon(scriptType, isInError);
                }
                else
                {
                    // if the list of scripts is null, no named symbols may be 
                    // modified, so just return, nothing more to do
                    if (null == this.m_NamedScripts) return;

                    // Saving and validating go through the named editor control rather than the
                    // script found here, so the control must already be showing this script; its
                    // error flag is read afterwards.
                    string scriptName = item.Text;
                    if (m_NamedScripts.Contains(scriptName.ToUpper()))
                    {
                        aaNamedScript script = m_NamedScripts[scriptName.ToUpper()] as aaNamedScript;

                        // Save before validate, because we always validate against the
                        // current data. Move on now - no message box is now generated
                        this.m_aaNamedScriptEditorControl.SaveCurrentData();
                        this.m_aaNamedScriptEditorControl.ValidateScript();

                        // A row text not found as a key leaves isInError false, so the row gets
                        // the normal named image.
                        isInError = script.hasError;
                    }
                }

                // Both the small row image and the large header icon are updated from the same
                // error state.
                item.ImageIndex = GetImageIndex(scriptType, isInError);
                UpdateLargeIcon(scriptType, isInError);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Points the named editor at the script for the given row text; the predefined entry's
        /// title is never a key, so selecting it leaves the named editor on its previous script.
        /// </summary>
        private void LoadNewData(string scriptname)
        {
            if ((m_NamedScripts != null) && m_NamedScripts.Contains(scriptname.ToUpper()))
            {
                this.m_aaNamedScriptEditorControl.NamedScript = m_NamedScripts[scriptname.ToUpper()] as aaNamedScript;
            }
        }

        /// <summary>
        /// Called from SelectedIndexChanged after m_currentSelectedItem already holds the new
        /// index, so the type checked is that of the newly selected row, while the named editor
        /// still holds the previously shown script.
        /// </summary>
        private void SaveCurrentData()
        {
            // Only named scripts need to be saved here - predefined scripts are saved
            // by their control when needed.

            aaContainerScriptType scriptType = (aaContainerScriptType)m_listviewScripts.Items[m_currentSelectedItem].Tag;

            // Predefined data is not saved here; SaveCurrentScript on that control runs from
            // validation and from OK.
            if (scriptType == aaContainerScriptType.Named)
            {
                m_aaNamedScriptEditorControl.SaveCurrentData();
            }
        }

        /// <summary>
        /// Called only after IsNameValid has accepted the name, so the upper-cased key is free and
        /// SortedList.Add does not meet a duplicate.
        /// </summary>
        private void CreateNamedScript(string name)
        {
            // Create a new instance of the symbol and add it to the dictionary
            aaNamedScript script = new aaNamedScript(name);
            m_NamedScripts.Add(name.ToUpper(), script);

            // Have the new symbol control load up the data into its controls
            m_aaNamedScriptEditorControl.NamedScript = script;
        }

        /// <summary>
        /// Checks run in order and the first failure sets errorMsg: empty; equal to the predefined
        /// title (case-sensitive); already used (case-insensitive through the upper-cased key);
        /// longer than 32 characters; any character other than a letter, digit, '_', '#' or '$'; no
        /// letter at all. Example: "_1" passes the character check but has no letter, "a-b" fails
        /// on '-', and "Temp_1" passes.
        /// </summary>
        private bool IsNameValid(string name, out string errorMsg)
        {
            errorMsg = String.Empty;

            // Name is Null or Empty
            if (name == null || name.Length == 0)
            {
                // errorMsg starts empty, so on success the caller receives an empty string, not
                // null.
                errorMsg = (string)aaGraphicEditorResource.GetString("ContainerScriptEditor.EmptyScriptName");
                return false;
            }

            // Cannot duplicate a Predefined script name
            if (name == PredefinedScriptName)
            {
                errorMsg = (string)aaGraphicEditorResource.GetString("ContainerScriptEditor.Duplicate");
                return false;
            }

            // Iter through the list to see name is a duplicate
            if (m_NamedScripts.Contains(name.ToUpper()))
            {
                errorMsg = (string)aaGraphicEditorResource.GetString("ContainerScriptEditor.Duplicate");
                return false;
            }

            // Name is longer that 32 chars
            if (name.Length > 32)
            {
                // The length check comes after the duplicate check, so a long name that is already
                // taken reports the duplicate message.
                errorMsg = string.Format((string)aaGraphicEditorResource.GetString("ContainerScriptEditor.NameTooLong"), name);
                return false;
            }

            // Check for invalid characters
            int iLength	= name.Length;
            // bHasLetter only has to become true once, but every character is still checked
            // against the allowed set.
            bool bHasLetter = false;
            for (int i = 0; i < iLength; i++)
            {
                if(!bHasLetter)
                {
                    if (Char.IsLetter(name,i))
                    {
                        bHasLetter = true;
                    }
                }
        
                // Char.IsLetterOrDigit accepts any Unicode letter or decimal digit, so non-ASCII
                // letters are allowed as well.
                if (!(Char.IsLetterOrDigit(name, i) || name[i] == '_' || name[i] == '#' || name[i] == '$'))
                {
                    errorMsg = string.Format((string)aaGraphicEditorResource.GetString("ContainerScriptEditor.NameHasInvalidChars"), name);
                    return false;
                }
            }

            // Reached only when every character was allowed; a name made only of digits and
            // symbols such as "1_#" is refused here.
            if (!bHasLetter)
            {
                errorMsg = string.Format((string)aaGraphicEditorResource.GetString("ContainerScriptEditor.NameMustHaveAtLeastOneChar"), name);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Delete is enabled only when at least one named script exists and the selected row is not
        /// the predefined entry; with no selection yet, only the first condition applies.
        /// </summary>
        private void DisableEnableControls()
        {
            bool predefinedSelection = false;
            // The stored index is used without a range check, so it must still match a row of the
            // current list.
            if (this.m_currentSelectedItem != -1)
            {
                ListViewItem item = m_listviewScripts.Items[this.m_currentSelectedItem] as ListViewItem;
                if (item != null)
                {
                    aaContainerScriptType id = (aaContainerScriptType)item.Tag;
                    if (id == aaContainerScriptType.Predefined)
                    {
                        predefinedSelection = true;
                    }
                }
            }

            //Disable delete option when predefine scripts is selected.
            // "NamedScript" option
            if ((this.m_NamedScripts != null) && (this.m_NamedScripts.Count > 0) && (!predefinedSelection))
            {
                // enable the delete button
                this.m_buttonDelete.Enabled = true;
            }
            else
            {
                // No named script can be deleted, disable the delete button
                this.m_buttonDelete.Enabled = false;
            }
        }

        /// <summary>
        /// Exactly one of the two editor controls is visible at a time; afterwards each control
        /// reapplies its own stored details-panel state.
        /// </summary>
        private void DisableEnableScriptControl(aaContainerScriptType type)
        {
            if (type == aaContainerScriptType.Named)
            {
                m_aaNamedScriptEditorControl.Visible = true;
                m_PredefinedScriptControl.Visible = false;
            }
            else
            {
                m_aaNamedScriptEditorControl.Visible = false;
                m_PredefinedScriptControl.Visible = true;
            }

            m_aaNamedScriptEditorControl.SetDetailedPanelCollaseState(this.m_aaNamedScriptEditorControl.PGetvisibleNamepanelState);
            m_PredefinedScriptControl.SetDetailsPanelState(this.m_PredefinedScriptControl.PGetpanelVisibleState);
        }

        /// <summary>
        /// Works on the caller's list, so the old predefined scripts are disposed and replaced
        /// there at once, independently of whether the dialog is later saved or cancelled.
        /// </summary>
        private void ClearPredefinedScripts()
        {
            if (m_PredefinedScriptList != null)
            {
                // dispose the references held by the previous scripts as well, before assigning new objects
                foreach (aaScript script in m_PredefinedScriptList.Values)
                {
                    script.Dispose();
                }

                // Clear the predefined script list
                m_PredefinedScriptList.Clear();

                // Reset all three predefined scripts
                aaScript s = new aaScript(aaScriptType.Startup);
                // Keyed by aaScriptType: exactly the Startup, Shutdown and Execute entries are
                // recreated, whatever entries existed before.
                m_PredefinedScriptList.Add(aaScriptType.Startup, s);

                s = new aaScript(aaScriptType.Shutdown);
                m_PredefinedScriptList.Add(aaScriptType.Shutdown, s);

                s = new aaScript(aaScriptType.Execute);
                m_PredefinedScriptList.Add(aaScriptType.Execute, s);

                // Clear the PredefinedScriptControl of the data
                m_PredefinedScriptControl.InitializeTriggerType(m_PredefinedScriptList);
            }
        }

        /// <summary>
        /// For the predefined entry, any one predefined script in error marks the whole entry and
        /// the name is ignored; for named scripts the upper-cased name is looked up, and a missing
        /// key means no error.
        /// </summary>
        private bool isScriptInError(aaContainerScriptType type, string name)
        {
            if (type == aaContainerScriptType.Predefined)
            {
                // The control's null check guards the loop, which reads m_PredefinedScriptList and
                // assumes it is not null.
                if (m_PredefinedScriptControl != null)
                {
                    foreach (aaScript script in m_PredefinedScriptList.Values)
                    {
                        // Check if it has a Error
                        if (script.HasError == true)
                        {
                            return true;
                        }
                    }
                }
            }
            else
            {
                if ((m_NamedScripts != null) && m_NamedScripts.Contains(name.ToUpper()))
                {
                    aaNamedScript script = m_NamedScripts[name.ToUpper()] as aaNamedScript;
                    return script.hasError;
                }
            }

            return false;
        }

        /// <summary>
        /// Returns the item that the ListView holds after Add; with groups on, the group decides
        /// its section, and with sorting on, the ListView places it by text.
        /// </summary>
        private ListViewItem AddScriptToList(aaContainerScriptType type, string name, bool isInError)
        {
            // Then populate both the named scripts and the predefined scripts(like Startup, etc.)
            ListViewItem item = new ListViewItem(name);
            item.Tag = type;
            item.Group = this.ScriptTypeToGroup(type);
            item.ImageIndex = GetImageIndex(type, isInError);
            item = m_listviewScripts.Items.Add(item);
            return item;
        }

        /// <summary>
        /// Items are cleared before BeginUpdate, and row 0 is selected before EndUpdate, so the
        /// selection handler runs for the new first row, loading its script and refreshing the
        /// counter and arrow buttons.
        /// </summary>
        private void RefreshScriptList()
        {
            // Avoid unnecessary events when modifying ListView
            m_listviewScripts.Items.Clear();

            // Add Groups to ListView
            this.AddGroupsToList();

            // Begin Update of ListView
            m_listviewScripts.BeginUpdate();

            // The predefined entry is added only when a predefined list was passed in, and it
            // comes first in insertion order.
            if (m_PredefinedScriptList != null)
            {
                AddScriptToList(aaContainerScriptType.Predefined, PredefinedScriptName, isScriptInError(aaContainerScriptType.Predefined, PredefinedScriptName));
            }

            if (m_NamedScripts != null)
            {
                // Add items to ListView
                foreach (aaNamedScript script in m_NamedScripts.Values)
                {
                    // Named rows are added in SortedList key order, i.e. ordered by upper-cased
                    // name, with their compiled error state already known.
                    AddScriptToList(aaContainerScriptType.Named, script.Name, script.hasError);
                }
            }

            // Select the first item which is always the "Predefined" script
            if (m_listviewScripts.Items.Count > 0)
            {
                // Selecting row 0 of an empty list is skipped; with at least one row the handler
                // above always runs.
                m_listviewScripts.Items[0].Selected = true;
            }

            m_listviewScripts.EndUpdate();
        }

        private ListViewGroup ScriptTypeToGroup(aaContainerScriptType type)
        {
            // Initialize Group
            switch (type)
            {
                case aaContainerScriptType.Predefined:
                    {
                        return m_groupVisualization;
                    }
                case aaContainerScriptType.Named:
                    {
                        return m_groupInteraction;
                    }
                // Any other value also maps to the named-scripts group.
                default:
                    {
                        return m_groupInteraction;
                    }
            }
        }

        /// <summary>
        /// The large indexes pair up with GetImageIndex: 0 and 4 for the predefined entry without
        /// and with errors, 1 and 5 for named scripts. Each case also removes the single border
        /// that the designer gives the icon box.
        /// </summary>
        private void UpdateLargeIcon(aaContainerScriptType scriptType, bool isInError)
        {
            if (isInError)
            {
                if (scriptType == aaContainerScriptType.Predefined)
                {
                    this.m_propertyIcon.Image = this.m_imageListLarge.Images[4];
                    this.m_propertyIcon.BorderStyle = BorderStyle.None;
                }
                else
                {
                    this.m_propertyIcon.Image = this.m_imageListLarge.Images[5];
                    this.m_propertyIcon.BorderStyle = BorderStyle.None;
                }
            }
            else
            {
                if (scriptType == aaContainerScriptType.Predefined)
                {
                    this.m_propertyIcon.Image = this.m_imageListLarge.Images[0];
                    m_propertyIcon.BorderStyle = BorderStyle.None;
                }
                else
                {
                    this.m_propertyIcon.Image = this.m_imageListLarge.Images[1];
                    this.m_propertyIcon.BorderStyle = BorderStyle.None;
                }
            }
        }

        /// <summary>
        /// Example: a named script in error gives 5, a predefined entry without errors gives 0;
        /// both small and large image lists are indexed this way.
        /// </summary>
        private int GetImageIndex(aaContainerScriptType scriptType, bool isInError)
        {
            int retIndex = 0;
            if (scriptType == aaContainerScriptType.Predefined)
            {
                if (isInError)
                {
                    retIndex = 4; 
                }
                else
                {
                    retIndex = 0;
                }
            }
            else
            {
                if (isInError)
                {
                    retIndex = 5;
                }
                else
                {
                    retIndex = 1;
                }
            }
            return retIndex;
        }

        /// <summary>
        /// Runs from the constructor before Load. It loads images from resources, replaces the
        /// image lists, wires the handlers that InitializeComponent does not, creates the sort
        /// timer, and ends with theme colors and the read-only state.
        /// </summary>
        private void InitializeControls()
        {
            this.Icon = aaGraphicEditorResource.GetLocaleIndependentIcon("ScriptEditorDialog_Icon.ico");

            // all button images are the same, we assign here
            m_buttonAdd.Image = aaGraphicEditorResource.GetLocaleIndependentImage("addblack_16x16.png");
            m_buttonAdd.PushButton = true;
            // The designer disabled Add; it is enabled here, and UpdateReadOnlyStatus at the end
            // of this method disables it again for read-only editors.
            m_buttonAdd.Enabled = true;

            m_buttonDelete.Image = aaGraphicEditorResource.GetLocaleIndependentImage("AnimationListControlDeleteButtonBlack_16x16.png");
            m_buttonDelete.PushButton = true;

            // apply the background color of the label panel to the buttons
            m_buttonAdd.BackColor = System.Drawing.Color.Transparent;
            m_buttonDelete.BackColor = System.Drawing.Color.Transparent;

            m_buttonShowNext.ImageOnly = true;
            m_buttonShowPrevious.ImageOnly = true;
            m_buttonClear.ImageOnly = true;
            m_buttonClear.PushButton = true;
            m_buttonValidate.ImageOnly = true;
            m_buttonValidate.PushButton = true;
            m_buttonShowNext.HoverOverOnFocus = false;
            m_buttonShowPrevious.HoverOverOnFocus = false;
            m_buttonClear.HoverOverOnFocus = false;
            m_buttonValidate.HoverOverOnFocus = false;

            m_buttonClear.Image = aaGraphicEditorResource.GetLocaleIndependentImage("AnimationEditor_Clear_16x16.png");
            m_buttonValidate.Image = aaGraphicEditorResource.GetLocaleIndependentImage("AnimationEditor_Validate_16x16.png");

            // load the indicator button images
            m_buttonShowPrevious.Image = aaGraphicEditorResource.GetLocaleIndependentImage("AnimationEditor_Previous20.png");
            m_buttonShowNext.Image = aaGraphicEditorResource.GetLocaleIndependentImage("AnimationEditor_Next20.png");

            // Load the collapse/expand button images associated with the collapse button
            m_collapseImage = aaGraphicEditorResource.GetLocaleIndependentImage("AnimationEditor_Collapse20.png");
            m_expandImage = aaGraphicEditorResource.GetLocaleIndependentImage("AnimationEditor_Expand20.png");

            // initialize the large icon image list
            m_iconImageList = aaGraphicEditorResource.GetLocaleIndependentImageList(48, 48, "AnimationMgrIcons_48x48.png");

            this.m_buttonCategoryView.Image = aaGraphicEditorResource.GetLocaleIndependentImage("AnimationListControlCategorizedView_16x16.png");
            this.m_buttonAlphabeticalView.Image = aaGraphicEditorResource.GetLocaleIndependentImage("AnimationListControlAlphabeticalView_16x16.png");

            // Initialize smaller Icon Image list
            this.m_imageList = aaGraphicEditorResource.GetLocaleIndependentImageList(16, 16, "scripticons_filmstrip_16x16.png");

            // Initialize Large Icon Image List
            this.m_imageListLarge = aaGraphicEditorResource.GetLocaleIndependentImageList(48, 48, "scripticons_filmstrip_48x48.png");

            // set the list views small image list to be the image list containing the script icons 16x16.
            this.m_listviewScripts.SmallImageList = this.m_imageList;

            // Set the gradient style 
            this.m_leftTitlePanel.BackgroundStyle = aaBackgroundStyle.VerticalGradient;
            this.m_rightTitlePanel.BackgroundStyle = aaBackgroundStyle.VerticalGradient;

            // update the collapse button image/tooltip
            this.UpdateCollapseButtonImage();

            // wire up the event handlers
            this.m_buttonCollapse.Click += new EventHandler(m_collapseButton_Click);
            this.m_buttonClear.Click += new EventHandler(m_buttonClear_Click);
            this.m_buttonValidate.Click += new EventHandler(m_buttonValidate_Click);
            this.m_buttonShowNext.Click += new EventHandler(m_showNextButton_Click);
            this.m_buttonShowPrevious.Click += new EventHandler(m_showPreviousButton_Click);
            this.m_listviewScripts.SelectedIndexChanged += new EventHandler(m_listviewScripts_SelectedIndexChanged);
            // Sorting starts as None, matching the categorized view that m_categorizedView
            // defaults to and overriding the designer's Ascending.
            this.m_listviewScripts.Sorting = SortOrder.None;

            // enable or disable controls based on variable type
            this.DisableEnableControls();

            // View Containers need a wider minimum panel size for the left panel
            this.m_splitPrimaryContainer.Panel1MinSize = 237;
            // Together with the 237-pixel minimum for Panel1 set just above, this keeps at least
            // 600 pixels for the editor controls.
            this.m_splitPrimaryContainer.Panel2MinSize = 600;

            //Create the Timer with Enabled set to false
            this.m_SortTimer = new Timer();
            // The timer stays disabled until AfterLabelEdit starts it, and each tick stops it
            // again.
            this.m_SortTimer.Enabled = false;
            // The 50 ms delay lets the label edit finish before the re-sort changes the order of
            // the rows.
            this.m_SortTimer.Interval = 50;
            this.m_SortTimer.Tick += new EventHandler(SortItem_Timer);

            this.UpdateThemeColors();
            // Called last, so read-only mode overrides every Enabled value set earlier in this
            // method.
            this.UpdateReadOnlyStatus();
        }

        /// <summary>
        /// Preferences are read from the element's shared ambient data, created when missing and
        /// stored back under the same key. A stored width of 0 or less means nothing was saved yet,
        /// so the designer size and default start position are kept.
        /// </summary>
        private void InitializeContainerScript()
        {
            try
            {
                // A null element or missing ambient data skips the restore entirely.
                if (null != this.m_graphicElement && (null != this.m_graphicElement.SharedAmbientData))
                {
                    this.m_preferences = this.m_graphicElement.SharedAmbientData.GetData(aaSharedAmbientData.aaSharedDataKey.ContainerScriptPreferences) as aaContainerScriptPreferences;

                    if (null == this.m_preferences)
                    {
                        this.m_preferences = new aaContainerScriptPreferences();
                    }

                    if (null != this.m_preferences)
                    {
                        this.m_graphicElement.SharedAmbientData.SetData(aaSharedAmbientData.aaSharedDataKey.ContainerScriptPreferences, this.m_preferences);

                        if (this.m_preferences.DlgWidth > 0)
                        {
                            // StartPosition must be Manual for DesktopLocation to be honoured
                            // instead of the default placement.
                            this.StartPosition = FormStartPosition.Manual;
                            Size size = new Size((int)this.m_preferences.DlgWidth, (int)this.m_preferences.DlgHeight);
                            this.Size = size;
                            this.DesktopLocation = this.m_preferences.EditorBounds;

                            if (this.m_preferences.FormMaxmizedState)
                            {
                                this.WindowState = FormWindowState.Maximized;
                            }

                            // The list was already filled by RefreshScriptList in Load, so this
                            // only switches grouping and sorting on the existing rows.
                            this.CategorizedView = this.m_preferences.CatogorizedView;
                            this.LeftPaneCollapsed = this.m_preferences.LeftPaneCollapsed;
                            UpdateCollapseButtonImage();

                            this.m_PredefinedScriptControl.SetDetailsPanelState(this.m_preferences.PreDefinedScriptDetailedPanelState);
                            this.m_aaNamedScriptEditorControl.SetDetailedPanelCollaseState(this.m_preferences.NamedScriptDetailedPanelState);
                            // The splitter distance is restored last, after the collapse state and
                            // the panel states of both editor controls.
                            this.m_splitPrimaryContainer.SplitterDistance = this.m_preferences.SplitDistance;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure is logged, and whatever was not yet applied keeps its designer
                // value.
                string message = string.Format("Error: Script dialog session variable settings failed for the following reason: '{0}'", ex.ToString());

                ElleLix.Diagnostics.Logger.LogError(message);
            }
        }

        /// <summary>
        /// Called from OnClosed, so the values recorded are those at closing time, whichever button
        /// closed the dialog.
        /// </summary>
        private void SavePreferences()
        {
            try
            {
                if (null != this.m_graphicElement)
                {
                    // Without ambient data nothing can be stored, so saving is skipped.
                    if (null == this.m_graphicElement.SharedAmbientData)
                    {
                        return;
                    }

                    if (null == this.m_preferences)
                    {
                        this.m_preferences = new aaContainerScriptPreferences();
                    }

                    if (null != this.m_preferences)
                    {
                        this.m_graphicElement.SharedAmbientData.SetData(aaSharedAmbientData.aaSharedDataKey.ContainerScriptPreferences, this.m_preferences);

                        // View mode, collapse state, location and size are read from the live
                        // form; the size read while maximized is the maximized size.
                        this.m_preferences.CatogorizedView = this.CategorizedView;
                        this.m_preferences.LeftPaneCollapsed = this.LeftPaneCollapsed;
                        this.m_preferences.EditorBounds = this.DesktopLocation;
                        this.m_preferences.DlgHeight = this.Size.Height;
                        this.m_preferences.DlgWidth = this.Size.Width;
                        // Maximized state is stored separately, so the restore path sets
                        // WindowState after applying the stored size.
                        bool pFlag = false;
                        if (FormWindowState.Maximized == this.WindowState)
                        {
                            pFlag = true;
                        }
                        this.m_preferences.FormMaxmizedState = pFlag;

                        this.m_preferences.PreDefinedScriptDetailedPanelState = this.m_PredefinedScriptControl.GetDetailsPanelState();
                        this.m_preferences.NamedScriptDetailedPanelState = this.m_aaNamedScriptEditorControl.GetDetailedPanelCollaseState();
                        this.m_preferences.SplitDistance = this.m_splitPrimaryContainer.SplitterDistance;
                    }
                }
            }
            catch (Exception ex)
            {
                string message = string.Format("Error: Script dialog session variable saving failed for the following reason: '{0}'", ex.ToString());

                ElleLix.Diagnostics.Logger.LogError(message);
            }
        }

        /// <summary>
        /// Runs for every way of closing, including the title bar button, so validation is restored
        /// even when neither OK nor Cancel was clicked.
        /// </summary>
        protected override void OnClosed(System.EventArgs e)
        {
            // Always turn tag validation back on when leaving this dialog.
            // NOTE: This scenario is explicitly for SynchronousConnector.
            aaGraphicContainer.IsTagValidationRequired = true;

            // Preferences are saved before the base handler raises Closed to listeners.
            this.SavePreferences();

            base.OnClosed(e);
        }

        /// <summary>
        /// Toggles the left pane and then refreshes the button image and tooltip to match.
        /// </summary>
        private void m_collapseButton_Click(object sender, System.EventArgs e)
        {
            this.LeftPaneCollapsed = !this.LeftPaneCollapsed;
            UpdateCollapseButtonImage();
        }

        /// <summary>
        /// Validates the selected row only; with no selection yet nothing happens.
        /// </summary>
        private void m_buttonValidate_Click(object sender, EventArgs e)
        {
            if (m_currentSelectedItem == -1)
            {
                return;
            }

            ValidateCurrentItem(m_currentSelectedItem);
        }

        /// <summary>
        /// Selecting a neighbour raises SelectedIndexChanged, which updates the arrow buttons'
        /// Enabled state before the focus choice below.
        /// </summary>
        private void m_showNextButton_Click(object sender, System.EventArgs e)
        {
            // Get the Selected item
            if (m_listviewScripts != null)
            {
                ListView.SelectedListViewItemCollection item = m_listviewScripts.SelectedItems;
                if (item.Count == 0)
                {
                    return;
                }
                int currentindex = item[0].Index;

                // Go to next unless it is the last item
                if (currentindex < m_listviewScripts.Items.Count - 1)
                {
                    // At the last row no selection changes and the call only moves focus.
                    m_listviewScripts.Items[currentindex + 1].Selected = true;
                }

                // When the new row is the last one, Next has just been disabled, so focus moves to
                // Previous instead of going to a disabled button.
                if (m_buttonShowNext.Enabled)
                {
                    m_buttonShowNext.Focus();
                }
                else
                {
                    m_buttonShowPrevious.Focus();
                }
            }
        }

        /// <summary>
        /// Mirrors the Next handler: steps back one row unless the first row is selected.
        /// </summary>
        private void m_showPreviousButton_Click(object sender, System.EventArgs e)
        {
            // Get the currently selected item
            if (m_listviewScripts != null)
            {
                ListView.SelectedListViewItemCollection item = m_listviewScripts.SelectedItems;
                if (item.Count == 0)
                {
                    return;
                }
                int currentindex = item[0].Index;

                if (currentindex > 0)
                {
                    m_listviewScripts.Items[currentindex - 1].Selected = true;
                }

                // At the first row Previous is disabled, so focus goes to Next.
                if (m_buttonShowPrevious.Enabled)
                {
                    m_buttonShowPrevious.Focus();
                }
                else
                {
                    m_buttonShowNext.Focus();
                }
            }
        }

        // Event Handler for the selection change in the script list
        private void m_listviewScripts_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Get the selcted Item from the list
            ListView.SelectedListViewItemCollection item = m_listviewScripts.SelectedItems;

            // if nothing is selected, just ignore the event
            if (item.Count == 0)
            {
                // A ListView also raises this event when the old row is deselected, before the new
                // one is selected; that call has no selection and is ignored.
                return;
            }

            //update current selected item
            m_currentSelectedItem = item[0].Index;
            // Exceptions in the rest of the handler are caught and ignored. For the counter, three
            // rows with the second selected give the format the values 2 and 3.
            try
            {
                // Updating the counter
                m_countLabel.Text = string.Format(m_ScriptsCountFormatString, (m_currentSelectedItem + 1), m_listviewScripts.Items.Count);

                // Because m_currentSelectedItem already holds the new index, SaveCurrentData below
                // checks the type of the row being selected.
                ListViewItem scriptItem = m_listviewScripts.Items[m_currentSelectedItem];
                aaContainerScriptType type = (aaContainerScriptType)scriptItem.Tag;

                //save the current data before changing to new list item.
                this.SaveCurrentData();

                //load the data of the new item
                this.LoadNewData(scriptItem.Text);


                // setup right side data

                // retrieve script error status
                this.UpdateLargeIcon(type, isScriptInError(type, scriptItem.Text));

                // show proper script control
                this.DisableEnableScriptControl(type);

                // The predefined entry can never be deleted, so Delete follows the type of the
                // selected row.
                if (type == aaContainerScriptType.Predefined)
                {
                    // Disable Delete Button for predefined Startup, Shutdown, Execute
                    m_buttonDelete.Enabled = false;
                }
                else
                {
                    // Enable Delete Button for NamedScripts
                    m_buttonDelete.Enabled = true;
                }

                // Set object name
                if (scriptItem.Text != "")
                {
                    // A blank, freshly added row leaves the header showing the previous name until
                    // a valid name is entered.
                    m_rightName.Text = scriptItem.Text;
                }

                // don't let user try to show previous or next when at the boundaries of item list
                if (m_currentSelectedItem > 0)
                {
                    // Example for the arrows: with three rows, index 0 disables Previous, and
                    // index 2 disables Next.
                    this.m_buttonShowPrevious.Enabled = true;
                }
                else
                {
                    this.m_buttonShowPrevious.Enabled = false;
                }

                if (m_currentSelectedItem < m_listviewScripts.Items.Count - 1)
                {
                    this.m_buttonShowNext.Enabled = true;
                }
                else
                {
                    this.m_buttonShowNext.Enabled = false;
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Updates the error icons of a named script item
        /// </summary>
        /// <param name="ItemIndex">Index of the item, or -1 for the currently selected item</param>
        public void UpdateIconStatus(int ItemIndex)
        {
            // -1 means the selected row; any other index outside the list leaves item null and
            // nothing changes. Only named rows are updated.
            System.Windows.Forms.ListViewItem item = null;

            // Retrieve the item to be modified
            if (ItemIndex == -1)
            {
                item = this.m_listviewScripts.Items[this.m_currentSelectedItem];
            }
            else if (ItemIndex >= 0 && ItemIndex <= this.m_listviewScripts.Items.Count - 1)
            {
                item = this.m_listviewScripts.Items[ItemIndex];
            }

            if (null != item)
            {
                aaContainerScriptType type = (aaContainerScriptType)item.Tag;
                if (type == aaContainerScriptType.Named)
                {
                    if ((m_NamedScripts != null) && m_NamedScripts.Contains(item.Text.ToUpper()))
                    {
                        // The control is asked to update its script text before the error flag is
                        // read, and the icons then follow that flag.
                        m_aaNamedScriptEditorControl.UpdateScriptText();
                        aaNamedScript script = m_NamedScripts[item.Text.ToUpper()] as aaNamedScript;
                        item.ImageIndex = GetImageIndex(type, script.hasError);
                        UpdateLargeIcon(type, script.hasError);
                    }
                }
            }
        }

        /// <summary>
        /// The image shows the action the button will perform: the expand image while the pane is
        /// collapsed and the collapse image otherwise, with a matching tooltip.
        /// </summary>
        private void UpdateCollapseButtonImage()
        {
            if (this.LeftPaneCollapsed)
            {
                this.m_buttonCollapse.Image = m_expandImage;
                this.m_toolTip.SetToolTip(this.m_buttonCollapse, aaGraphicEditorResource.GetString("AnimationEditor.ExpandLeftPane"));
            }
            else
            {
                this.m_buttonCollapse.Image = m_collapseImage;
                this.m_toolTip.SetToolTip(this.m_buttonCollapse, aaGraphicEditorResource.GetString("AnimationEditor.CollapseLeftPane"));
            }
        }

        /// <summary>
        /// Saves the named editor's current data and compiles every named script;
        /// CompileNamedScripts then saves the same data a second time.
        /// </summary>
        private bool isNamedScriptsHasError()
        {
            this.m_aaNamedScriptEditorControl.SaveCurrentData();
            return this.CompileNamedScripts();
        }

        /// <summary>
        /// Compiles every named script even after one fails, OR-ing the failures, so the result is
        /// true when any of them failed. Also called from InitializeNamedScript, so the clones'
        /// error flags are set before the list is first shown.
        /// </summary>
        private bool CompileNamedScripts()
        {
            bool bHasErrors = false;

            m_aaNamedScriptEditorControl.SaveCurrentData();

            if (this.m_NamedScripts != null)
            {
                string value = string.Empty;  //this variable has not been used

                foreach (aaNamedScript script in m_NamedScripts.Values)
                {
                    // Each compile gets a fresh aaCompiledData(false) and uses the same element as
                    // context.
                    bHasErrors |= !script.Compile(m_compiler, this.m_graphicElement, new aaCompiledData(false));
                }
            }

            return bHasErrors;
        }

        /// <summary>
        /// Returns false when no predefined list was given; otherwise compiles each script in the
        /// list and returns true when any of them failed.
        /// </summary>
        private bool CompilePredefinedScripts()
        {
            if (null == m_PredefinedScriptList)
            {
                return false;
            }

            bool bHasErrors = false;

            string sErrMsg = string.Empty;  //this variable has not been used

            foreach (System.Collections.DictionaryEntry sortedListItem in this.m_PredefinedScriptList)
            {
                aaScript script = (aaScript)sortedListItem.Value;

                // Every script is compiled even after an earlier one fails; the error message from
                // each call is written to sErrMsg.
                bHasErrors |= !script.Compile(this.m_compiler, this.m_graphicElement, new aaCompiledData(false), (Dictionary<string, Type>)null, out sErrMsg);
            }

            return bHasErrors;
        }

        /// <summary>
        /// Runs at startup and again on every theme or system color change, so it only sets colors
        /// and border styles and can safely run repeatedly.
        /// </summary>
        private void UpdateThemeColors()
        {
            m_listviewScripts.BackColor = ThemeColor.MenuBackgroundColor;
            m_rightTopPanel.BackColor = ThemeColor.MenuBackgroundColor;
            m_leftBottomPanel.BackColor = ThemeColor.MenuBackgroundColor;
            m_splitLeftSide.BackColor = ThemeColor.MenuBackgroundColor;
            // Both gradient title panels use the same two theme colors.
            Color color1 = ThemeColor.GetColor(ElleLix.CommonUI.ThemeColor.EUserInterfacePart.ColorPicker1);
            Color color2 = ThemeColor.GetColor(ElleLix.CommonUI.ThemeColor.EUserInterfacePart.ColorPicker2);
            this.m_leftTitlePanel.BackColor1 = color1;
            this.m_leftTitlePanel.BackColor2 = color2;
            this.m_rightTitlePanel.BackColor1 = color1;
            this.m_rightTitlePanel.BackColor2 = color2;

            this.m_leftSideMiddleTopBorder.PanelBorderStyle = aaBorderStyle.HorizontalLine;
            this.m_leftSideMiddleTopBorder.BorderColor = ThemeColor.BorderColor;
            this.m_leftSideMiddleBottomBorder.PanelBorderStyle = aaBorderStyle.HorizontalLine;
            this.m_leftSideMiddleBottomBorder.BorderColor = ThemeColor.BorderColor;

            this.m_leftSideRightBorder.PanelBorderStyle = aaBorderStyle.VerticalLine;
            this.m_leftSideRightBorder.BorderColor = ThemeColor.BorderColor;

            this.m_rightSideBottomBorder.PanelBorderStyle = aaBorderStyle.HorizontalLine;
            this.m_rightSideBottomBorder.BorderColor = ThemeColor.BorderColor;
            this.m_rightSideLeftBorder.PanelBorderStyle = aaBorderStyle.VerticalLine;
            this.m_rightSideLeftBorder.BorderColor = ThemeColor.BorderColor;

            this.m_buttonCollapse.UpdateThemeColors();
        }

        // Add the Script Groups to the List
        private void AddGroupsToList()
        {
            // Initialize Group
            if (m_groupVisualization == null)
            {
                // Both groups are created once and reused across list rebuilds; their headers come
                // from resource strings.
                string groupName = aaGraphicEditorResource.GetString("ContainerScript.PredefineTittle");

                m_groupVisualization = new ListViewGroup(groupName, HorizontalAlignment.Left);
                m_groupVisualization.Header = groupName;
                m_groupVisualization.Name = "m_groupVisualization";
            }

            // Initialize Group
            if (m_groupInteraction == null)
            {
                string groupName = aaGraphicEditorResource.GetString("ContainerScript.NameTittle");

                m_groupInteraction = new ListViewGroup(groupName, HorizontalAlignment.Left);
                m_groupInteraction.Header = groupName;
                m_groupInteraction.Name = "m_groupInteraction";
            }

            // Groups are added to the ListView only the first time; clearing Items in later
            // rebuilds keeps them, so the same group objects stay valid for AddScriptToList.
            if (this.m_listviewScripts.Groups.Count == 0)
            {
                // Add the Groups to the List here
                this.m_listviewScripts.Groups.AddRange(new System.Windows.Forms.ListViewGroup[] { 
                                                            this.m_groupVisualization, 
                                                            this.m_groupInteraction});
            }
        }

        /// <summary>
        /// On a theme change the provider is told first, so UpdateThemeColors reads the new
        /// palette; the message is then passed on to the base handler as usual.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            // 0x31A is WM_THEMECHANGED, sent when the visual theme changes.
            if (m.Msg == 0x0000031A) // WM_THEMECHANGED
            // Tell the ColorScheme that the theme of the system has changed   
            {
                if (null != ThemeColor.ThemeColorProvider)
                {
                    ThemeColor.ThemeColorProvider.OnThemeChanged();
                }
                UpdateThemeColors();
            }
            base.WndProc(ref m);
        }

        /// <summary>
        /// Same refresh as the theme message, for changes to the system colors.
        /// </summary>
        protected override void OnSystemColorsChanged(EventArgs e)
        {
            // Tell the ColorScheme that the theme of the system has changed   
            if (null != ThemeColor.ThemeColorProvider)
            {
                ThemeColor.ThemeColorProvider.OnThemeChanged();
            }

            this.UpdateThemeColors();

            base.OnSystemColorsChanged(e);
        }
        
        #region Enum Definitions
        /// <summary>
        /// Stored in each row's Tag; every handler casts Tag back to this type to tell the
        /// predefined entry from named scripts.
        /// </summary>
        private enum aaContainerScriptType
        {
            Predefined,
            Named
        }
        #endregion Enum Definitions

        #region Designer defined fields


        /// <summary>
        /// Docked container of the right side, holding the two editor controls and the title panel
        /// with navigation and status controls.
        /// </summary>
        private System.Windows.Forms.Panel m_rightTopPanel;
        protected ElleLix.Visualization.GraphicEditor.ColorPicker.aaCustomBorderPanel m_rightTitlePanel;

        private aaFlatButton m_buttonShowNext;
        private aaFlatButton m_buttonShowPrevious;
        private aaFlatButton m_buttonClear;
        private aaFlatButton m_buttonValidate;

        /// <summary>
        /// Displays the position of the selected script in the list
        /// </summary>
        internal System.Windows.Forms.Label m_countLabel;

        /// <summary>
        /// The 48x48 header icon, whose image follows the selected row's type and error state
        /// through UpdateLargeIcon.
        /// </summary>
        internal System.Windows.Forms.PictureBox m_propertyIcon;

        // Name of the script displayed in the title bar of the dialog
        protected System.Windows.Forms.Label m_rightName;
        private System.Windows.Forms.Label m_labelStatus;
        private System.Windows.Forms.Panel m_leftBottomPanel;
        private System.Windows.Forms.Label m_labelStatusTitle;
        private ElleLix.Visualization.GraphicEditor.ColorPicker.aaCustomBorderPanel m_leftSideRightBorder;
        /// <summary>
        /// Created first in InitializeComponent and owns the tooltip; it is disposed in Dispose
        /// only when disposing is true.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private ElleLix.Visualization.GraphicEditor.ColorPicker.aaCustomBorderPanel m_leftSideMiddleBottomBorder;
        private aaFlatButton m_buttonCollapse;


        private ElleLix.Visualization.GraphicEditor.ColorPicker.aaCustomBorderPanel m_rightSideBottomBorder;
        private ElleLix.Visualization.GraphicEditor.ColorPicker.aaCustomBorderPanel m_leftSideMiddleTopBorder;
        private ElleLix.Visualization.GraphicEditor.ColorPicker.aaCustomBorderPanel m_rightSideLeftBorder;

        /// <summary>
        /// Also exposed through the ToolTip property so the embedded controls can attach their own
        /// tips.
        /// </summary>
        protected System.Windows.Forms.ToolTip m_toolTip;

        protected System.Windows.Forms.Button m_buttonOK;
        protected System.Windows.Forms.Button m_buttonCancel;


        protected aaFlatButton m_buttonRestore;
        protected aaFlatButton m_buttonDelete;
        protected aaFlatButton m_buttonAdd;
        protected System.Windows.Forms.ColumnHeader nameColumn;
        /// <summary>
        /// One row per script; each Tag holds an aaContainerScriptType, and the predefined entry's
        /// text is its title from resources.
        /// </summary>
        protected ElleLix.Visualization.AnimationEditor.aaAnimationListView m_listviewScripts;
        protected System.Windows.Forms.Label m_labelCustomPropertiesTitle;
        protected ElleLix.Visualization.GraphicEditor.ColorPicker.aaCustomBorderPanel m_leftTitlePanel;
        private System.Windows.Forms.Panel m_leftTopPanel;

        private System.Windows.Forms.SplitContainer m_splitLeftSide;
        /// <summary>
        /// Panel1 holds the script list and Panel2 the editors; LeftPaneCollapsed and the saved
        /// splitter distance act on this container.
        /// </summary>
        private System.Windows.Forms.SplitContainer m_splitPrimaryContainer;

        // The Control for the predefined scripts
        private ElleLix.Visualization.AnimationEditor.aaScriptControl m_PredefinedScriptControl;
        /// <summary>
        /// A one-pixel separator line under the left title panel; pictureBox2 does the same under
        /// the right one.
        /// </summary>
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.PictureBox pictureBox2;

        /// <summary>
        /// New style named script control
        /// </summary>
        private ElleLix.Visualization.GraphicEditor.ContainerScript.aaNamedScriptEditorControl m_aaNamedScriptEditorControl;
        protected System.Windows.Forms.ToolStrip m_toolStrip;
        /// <summary>
        /// The Checked state of this button and of the alphabetical one is kept in step by the
        /// CategorizedView setter, so exactly one of them appears checked.
        /// </summary>
        protected System.Windows.Forms.ToolStripButton m_buttonCategoryView;
        protected System.Windows.Forms.ToolStripButton m_buttonAlphabeticalView;

        #endregion // Designer defined fields

        /// <summary>
        /// designer defined function to initialize members
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(aaContainerScriptEditor));
            this.components = new System.ComponentModel.Container();
            this.m_rightTopPanel = new System.Windows.Forms.Panel();
            this.pictureBox2 = new System.Windows.Forms.PictureBox();
            this.m_labelStatus = new System.Windows.Forms.Label();
            this.m_leftBottomPanel = new System.Windows.Forms.Panel();
            this.m_labelStatusTitle = new System.Windows.Forms.Label();
            this.m_toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.m_buttonOK = new System.Windows.Forms.Button();
            this.m_buttonCancel = new System.Windows.Forms.Button();
            this.m_leftTopPanel = new System.Windows.Forms.Panel();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.m_splitLeftSide = new System.Windows.Forms.SplitContainer();
            this.m_splitPrimaryContainer = new System.Windows.Forms.SplitContainer();
            this.m_buttonCollapse = new aaFlatButton();
            this.m_listviewScripts = new ElleLix.Visualization.AnimationEditor.aaAnimationListView();
            this.nameColumn = new System.Windows.Forms.ColumnHeader();
            this.m_leftTitlePanel = new ElleLix.Visualization.GraphicEditor.ColorPicker.aaCustomBorderPanel();
            this.m_toolStrip = new System.Windows.Forms.ToolStrip();
            this.m_buttonCategoryView = new System.Windows.Forms.ToolStripButton();
            this.m_buttonAlphabeticalView = new System.Windows.Forms.ToolStripButton();
            this.m_buttonRestore = new aaFlatButton();
            this.m_buttonDelete = new aaFlatButton();
            this.m_buttonAdd = new aaFlatButton();
            this.m_labelCustomPropertiesTitle = new System.Windows.Forms.Label();
            this.m_leftSideMiddleTopBorder = new ElleLix.Visualization.GraphicEditor.ColorPicker.aaCustomBorderPanel();
            this.m_leftSideMiddleBottomBorder = new ElleLix.Visualization.GraphicEditor.ColorPicker.aaCustomBorderPanel();
            this.m_leftSideRightBorder = new ElleLix.Visualization.GraphicEditor.ColorPicker.aaCustomBorderPanel();
            this.m_rightSideLeftBorder = new ElleLix.Visualization.GraphicEditor.ColorPicker.aaCustomBorderPanel();
            this.m_aaNamedScriptEditorControl = new ElleLix.Visualization.GraphicEditor.ContainerScript.aaNamedScriptEditorControl();
            this.m_PredefinedScriptControl = new ElleLix.Visualization.AnimationEditor.aaScriptControl();
            this.m_rightTitlePanel = new ElleLix.Visualization.GraphicEditor.ColorPicker.aaCustomBorderPanel();
            this.m_buttonShowNext = new aaFlatButton();
            this.m_buttonShowPrevious = new aaFlatButton();
            this.m_buttonClear = new aaFlatButton();
            this.m_buttonValidate = new aaFlatButton();
            this.m_countLabel = new System.Windows.Forms.Label();
            this.m_propertyIcon = new System.Windows.Forms.PictureBox();
            this.m_rightName = new System.Windows.Forms.Label();
            this.m_rightSideBottomBorder = new ElleLix.Visualization.GraphicEditor.ColorPicker.aaCustomBorderPanel();
            System.Windows.Forms.PictureBox pictureBox3 = new PictureBox();
            System.Windows.Forms.PictureBox pictureBox4 = new PictureBox();
            this.m_rightTopPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
            this.m_leftBottomPanel.SuspendLayout();
            this.m_leftTopPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.m_splitLeftSide.Panel1.SuspendLayout();
            this.m_splitLeftSide.Panel2.SuspendLayout();
            this.m_splitLeftSide.SuspendLayout();
            this.m_splitPrimaryContainer.Panel1.SuspendLayout();
            this.m_splitPrimaryContainer.Panel2.SuspendLayout();
            this.m_splitPrimaryContainer.SuspendLayout();
            this.m_leftTitlePanel.SuspendLayout();
            this.m_toolStrip.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(pictureBox3)).BeginInit();
            this.m_rightTitlePanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(pictureBox4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_propertyIcon)).BeginInit();
            this.SuspendLayout();
            // 
            // m_rightTopPanel
            // 
            this.m_rightTopPanel.Controls.Add(this.m_aaNamedScriptEditorControl);
            this.m_rightTopPanel.Controls.Add(this.pictureBox2);
            this.m_rightTopPanel.Controls.Add(this.m_PredefinedScriptControl);
            this.m_rightTopPanel.Controls.Add(this.m_rightTitlePanel);
            this.m_rightTopPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_rightTopPanel.Location = new System.Drawing.Point(0, 0);
            this.m_rightTopPanel.Name = "m_rightTopPanel";
            this.m_rightTopPanel.Size = new System.Drawing.Size(602, 430);
            this.m_rightTopPanel.TabIndex = 1;
            // 
            // pictureBox2
            // 
            this.pictureBox2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pictureBox2.BackColor = System.Drawing.SystemColors.ControlText;
            this.pictureBox2.Location = new System.Drawing.Point(2, 53);
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.Size = new System.Drawing.Size(602, 1);
            this.pictureBox2.TabIndex = 2;
            this.pictureBox2.TabStop = false;
            // 
            // m_labelStatus
            // 
            this.m_labelStatus.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_labelStatus.AutoEllipsis = true;
            this.m_labelStatus.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.m_labelStatus.Location = new System.Drawing.Point(3, 30);
            this.m_labelStatus.Name = "m_labelStatus";
            this.m_labelStatus.Size = new System.Drawing.Size(147, 0);
            this.m_labelStatus.TabIndex = 1;
            this.m_labelStatus.Text = "...";
            // 
            // m_leftBottomPanel
            // 
            this.m_leftBottomPanel.Controls.Add(this.m_labelStatus);
            this.m_leftBottomPanel.Controls.Add(this.m_labelStatusTitle);
            this.m_leftBottomPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_leftBottomPanel.Location = new System.Drawing.Point(0, 1);
            this.m_leftBottomPanel.Name = "m_leftBottomPanel";
            this.m_leftBottomPanel.Size = new System.Drawing.Size(150, 24);
            this.m_leftBottomPanel.TabIndex = 1;
            // 
            // m_labelStatusTitle
            // 
            this.m_labelStatusTitle.AutoSize = true;
            this.m_labelStatusTitle.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.m_labelStatusTitle.Location = new System.Drawing.Point(3, 5);
            this.m_labelStatusTitle.Name = "m_labelStatusTitle";
            this.m_labelStatusTitle.Size = new System.Drawing.Size(37, 13);
            this.m_labelStatusTitle.TabIndex = 0;
            this.m_labelStatusTitle.Text = aaGraphicEditorResource.GetString("ScriptEditor.Status");
            // 
            // m_buttonOK
            // 
            this.m_buttonOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.m_buttonOK.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.m_buttonOK.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.m_buttonOK.Location = new System.Drawing.Point(678, 440);
            this.m_buttonOK.Name = "m_buttonOK";
            this.m_buttonOK.Size = new System.Drawing.Size(75, 23);
            this.m_buttonOK.TabIndex = 6;
            this.m_buttonOK.Text = aaGraphicEditorResource.GetString("ScriptEditor.OK");
            this.m_buttonOK.Click += new System.EventHandler(this.m_buttonOK_Click);
            // 
            // m_buttonCancel
            // 
            this.m_buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.m_buttonCancel.CausesValidation = false;
            this.m_buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.m_buttonCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.m_buttonCancel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.m_buttonCancel.Location = new System.Drawing.Point(759, 440);
            this.m_buttonCancel.Name = "m_buttonCancel";
            this.m_buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.m_buttonCancel.TabIndex = 7;
            this.m_buttonCancel.Text = aaGraphicEditorResource.GetString("ScriptEditor.Cancel");
            this.m_buttonCancel.Click += new System.EventHandler(this.m_buttonCancel_Click);
            // 
            // m_leftTopPanel
            // 
            this.m_leftTopPanel.Controls.Add(this.pictureBox1);
            this.m_leftTopPanel.Controls.Add(this.m_listviewScripts);
            this.m_leftTopPanel.Controls.Add(this.m_leftTitlePanel);
            this.m_leftTopPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_leftTopPanel.Location = new System.Drawing.Point(0, 0);
            this.m_leftTopPanel.Name = "m_leftTopPanel";
            this.m_leftTopPanel.Size = new System.Drawing.Size(236, 430);
            this.m_leftTopPanel.TabIndex = 15;
            // 
            // pictureBox1
            // 
            this.pictureBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pictureBox1.BackColor = System.Drawing.SystemColors.ControlText;
            this.pictureBox1.Location = new System.Drawing.Point(0, 53);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(236, 1);
            this.pictureBox1.TabIndex = 2;
            this.pictureBox1.TabStop = false;
            // 
            // m_splitLeftSide
            // 
            this.m_splitLeftSide.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_splitLeftSide.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
            this.m_splitLeftSide.Location = new System.Drawing.Point(0, 0);
            this.m_splitLeftSide.Name = "m_splitLeftSide";
            this.m_splitLeftSide.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // m_splitLeftSide.Panel1
            // 
            this.m_splitLeftSide.Panel1.Controls.Add(this.m_leftTopPanel);
            this.m_splitLeftSide.Panel1.Controls.Add(this.m_leftSideMiddleTopBorder);
            this.m_splitLeftSide.Panel1MinSize = 200;
            // 
            // m_splitLeftSide.Panel2
            // 
            this.m_splitLeftSide.Panel2.Controls.Add(this.m_leftBottomPanel);
            this.m_splitLeftSide.Panel2.Controls.Add(this.m_leftSideMiddleBottomBorder);
            this.m_splitLeftSide.Panel2Collapsed = true;
            this.m_splitLeftSide.Panel2MinSize = 100;
            this.m_splitLeftSide.Size = new System.Drawing.Size(236, 431);
            this.m_splitLeftSide.SplitterDistance = 325;
            this.m_splitLeftSide.SplitterWidth = 3;
            this.m_splitLeftSide.TabIndex = 0;
            this.m_splitLeftSide.TabStop = false;
            // 
            // m_splitPrimaryContainer
            // 
            this.m_splitPrimaryContainer.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_splitPrimaryContainer.Location = new System.Drawing.Point(0, 0);
            this.m_splitPrimaryContainer.Name = "m_splitPrimaryContainer";
            // 
            // m_splitPrimaryContainer.Panel1
            // 
            this.m_splitPrimaryContainer.Panel1.Controls.Add(this.m_splitLeftSide);
            this.m_splitPrimaryContainer.Panel1.Controls.Add(this.m_leftSideRightBorder);
            // 
            // m_splitPrimaryContainer.Panel2
            // 
            this.m_splitPrimaryContainer.Panel2.Controls.Add(this.m_rightSideLeftBorder);
            this.m_splitPrimaryContainer.Panel2.Controls.Add(this.m_rightTopPanel);
            this.m_splitPrimaryContainer.Panel2.Controls.Add(this.m_rightSideBottomBorder);
            this.m_splitPrimaryContainer.Size = new System.Drawing.Size(842, 431);
            this.m_splitPrimaryContainer.SplitterDistance = 237;
            this.m_splitPrimaryContainer.SplitterWidth = 3;
            this.m_splitPrimaryContainer.TabIndex = 4;
            this.m_splitPrimaryContainer.TabStop = false;
            // 
            // m_buttonCollapse
            // 
            this.m_buttonCollapse.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.m_buttonCollapse.BackColor = System.Drawing.Color.Transparent;
            this.m_buttonCollapse.DialogResult = System.Windows.Forms.DialogResult.None;
            this.m_buttonCollapse.DrawBorderAllways = false;
            this.m_buttonCollapse.Hover = false;
            this.m_buttonCollapse.Image = null;
            this.m_buttonCollapse.Location = new System.Drawing.Point(7, 440);
            this.m_buttonCollapse.Name = "m_buttonCollapse";
            this.m_buttonCollapse.Selected = false;
            this.m_buttonCollapse.Size = new System.Drawing.Size(22, 22);
            this.m_buttonCollapse.TabIndex = 5;
            // 
            // m_listviewScripts
            // 
            this.m_listviewScripts.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.m_listviewScripts.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.nameColumn});
            this.m_listviewScripts.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_listviewScripts.FullRowSelect = true;
            this.m_listviewScripts.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.m_listviewScripts.HideSelection = false;
            this.m_listviewScripts.LabelEdit = true;
            this.m_listviewScripts.Location = new System.Drawing.Point(0, 54);
            this.m_listviewScripts.MultiSelect = false;
            this.m_listviewScripts.Name = "m_listviewScripts";
            this.m_listviewScripts.Size = new System.Drawing.Size(236, 376);
            this.m_listviewScripts.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.m_listviewScripts.TabIndex = 1;
            this.m_listviewScripts.UseCompatibleStateImageBehavior = false;
            this.m_listviewScripts.View = System.Windows.Forms.View.Details;
            this.m_listviewScripts.AfterLabelEdit += new System.Windows.Forms.LabelEditEventHandler(this.listviewScripts_AfterLabelEdit);
            this.m_listviewScripts.BeforeLabelEdit += new System.Windows.Forms.LabelEditEventHandler(this.listviewScripts_BeforeLabelEdit);
            // 
            // nameColumn
            // 
            this.nameColumn.Text = aaGraphicEditorResource.GetString("ScriptEditor.Name");
            this.nameColumn.Width = 236;
            // 
            // m_leftTitlePanel
            // 
            this.m_leftTitlePanel.Controls.Add(this.m_toolStrip);
            this.m_leftTitlePanel.Controls.Add(pictureBox3);
            this.m_leftTitlePanel.Controls.Add(this.m_buttonRestore);
            this.m_leftTitlePanel.Controls.Add(this.m_buttonDelete);
            this.m_leftTitlePanel.Controls.Add(this.m_buttonAdd);
            this.m_leftTitlePanel.Controls.Add(this.m_labelCustomPropertiesTitle);
            this.m_leftTitlePanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.m_leftTitlePanel.GradientStopPosition = 0;
            this.m_leftTitlePanel.Location = new System.Drawing.Point(0, 0);
            this.m_leftTitlePanel.Name = "m_leftTitlePanel";
            this.m_leftTitlePanel.Size = new System.Drawing.Size(236, 54);
            this.m_leftTitlePanel.TabIndex = 0;
            // 
            // m_toolStrip
            // 
            this.m_toolStrip.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_toolStrip.AutoSize = false;
            this.m_toolStrip.BackColor = System.Drawing.Color.Transparent;
            this.m_toolStrip.Dock = System.Windows.Forms.DockStyle.None;
            this.m_toolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.m_toolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_buttonCategoryView,
            this.m_buttonAlphabeticalView});
            this.m_toolStrip.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.HorizontalStackWithOverflow;
            this.m_toolStrip.Location = new System.Drawing.Point(2, 28);
            this.m_toolStrip.Name = "m_toolStrip";
            this.m_toolStrip.Padding = new System.Windows.Forms.Padding(0, 2, 1, 0);
            this.m_toolStrip.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.m_toolStrip.Size = new System.Drawing.Size(237, 27);
            this.m_toolStrip.Stretch = true;
            this.m_toolStrip.TabIndex = 2;
            this.m_toolStrip.Text = "toolStrip1";
            // 
            // m_buttonCategoryView
            // 
            this.m_buttonCategoryView.Checked = true;
            this.m_buttonCategoryView.CheckState = System.Windows.Forms.CheckState.Checked;
            this.m_buttonCategoryView.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.m_buttonCategoryView.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.m_buttonCategoryView.Name = "m_buttonCategoryView";
            this.m_buttonCategoryView.Size = new System.Drawing.Size(23, 22);
            this.m_buttonCategoryView.Text = "toolStripButton1";
            this.m_buttonCategoryView.ToolTipText = aaGraphicEditorResource.GetString("ScriptEditor.Categorized");
            this.m_buttonCategoryView.Click += new System.EventHandler(this.m_buttonCategoryView_Click);
            // 
            // m_buttonAlphabeticalView
            // 
            this.m_buttonAlphabeticalView.AutoSize = false;
            this.m_buttonAlphabeticalView.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.m_buttonAlphabeticalView.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.m_buttonAlphabeticalView.Name = "m_buttonAlphabeticalView";
            this.m_buttonAlphabeticalView.Size = new System.Drawing.Size(23, 22);
            this.m_buttonAlphabeticalView.Text = "toolStripButton2";
            this.m_buttonAlphabeticalView.ToolTipText = aaGraphicEditorResource.GetString("ScriptEditor.Alphabetical");
            this.m_buttonAlphabeticalView.Click += new System.EventHandler(this.m_buttonAlphabeticalView_Click);
            // 
            // pictureBox3
            // 
            pictureBox3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            pictureBox3.BackColor = System.Drawing.SystemColors.ControlText;
            pictureBox3.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            pictureBox3.Location = new System.Drawing.Point(0, 54);
            pictureBox3.Name = "m_lineLeftSeparator";
            pictureBox3.Size = new System.Drawing.Size(802, 1);
            pictureBox3.TabIndex = 4;
            pictureBox3.TabStop = false;
            // 
            // m_buttonRestore
            // 
            this.m_buttonRestore.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_buttonRestore.DialogResult = System.Windows.Forms.DialogResult.None;
            this.m_buttonRestore.DrawBorderAllways = false;
            this.m_buttonRestore.Enabled = false;
            this.m_buttonRestore.Hover = false;
            this.m_buttonRestore.Image = null;
            this.m_buttonRestore.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.m_buttonRestore.Location = new System.Drawing.Point(662, 4);
            this.m_buttonRestore.Name = "m_buttonRestore";
            this.m_buttonRestore.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.m_buttonRestore.Selected = false;
            this.m_buttonRestore.Size = new System.Drawing.Size(30, 21);
            this.m_buttonRestore.TabIndex = 2;
            this.m_toolTip.SetToolTip(this.m_buttonRestore, "Restore original value.");
            this.m_buttonRestore.Visible = false;
            // 
            // m_buttonDelete
            // 
            this.m_buttonDelete.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_buttonDelete.DialogResult = System.Windows.Forms.DialogResult.None;
            this.m_buttonDelete.DrawBorderAllways = false;
            this.m_buttonDelete.Enabled = false;
            this.m_buttonDelete.Hover = false;
            this.m_buttonDelete.Image = null;
            this.m_buttonDelete.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.m_buttonDelete.Location = new System.Drawing.Point(200, 4);
            this.m_buttonDelete.Name = "m_buttonDelete";
            this.m_buttonDelete.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.m_buttonDelete.Selected = false;
            this.m_buttonDelete.Size = new System.Drawing.Size(30, 21);
            this.m_buttonDelete.TabIndex = 6;
            this.m_toolTip.SetToolTip(this.m_buttonDelete, aaGraphicEditorResource.GetString("ContainerScript.RemoveScript"));
            this.m_buttonDelete.Click += new System.EventHandler(this.m_buttonDelete_Click);
            // 
            // m_buttonAdd
            // 
            this.m_buttonAdd.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_buttonAdd.DialogResult = System.Windows.Forms.DialogResult.None;
            this.m_buttonAdd.DrawBorderAllways = false;
            this.m_buttonAdd.Enabled = false;
            this.m_buttonAdd.Hover = false;
            this.m_buttonAdd.Image = null;
            this.m_buttonAdd.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.m_buttonAdd.Location = new System.Drawing.Point(160, 4);
            this.m_buttonAdd.Name = "m_buttonAdd";
            this.m_buttonAdd.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.m_buttonAdd.Selected = false;
            this.m_buttonAdd.Size = new System.Drawing.Size(30, 21);
            this.m_buttonAdd.TabIndex = 1;
            this.m_toolTip.SetToolTip(this.m_buttonAdd, aaGraphicEditorResource.GetString("ContainerScript.AddScript"));
            this.m_buttonAdd.Click += new System.EventHandler(this.m_buttonAdd_Click);
            // 
            // m_labelCustomPropertiesTitle
            // 
            this.m_labelCustomPropertiesTitle.AutoSize = true;
            this.m_labelCustomPropertiesTitle.BackColor = System.Drawing.Color.Transparent;
            this.m_labelCustomPropertiesTitle.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Bold);
            this.m_labelCustomPropertiesTitle.ForeColor = System.Drawing.Color.Black;
            this.m_labelCustomPropertiesTitle.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.m_labelCustomPropertiesTitle.Location = new System.Drawing.Point(3, 1);
            this.m_labelCustomPropertiesTitle.Name = "m_labelCustomPropertiesTitle";
            this.m_labelCustomPropertiesTitle.Size = new System.Drawing.Size(153, 23);
            this.m_labelCustomPropertiesTitle.TabIndex = 0;
            this.m_labelCustomPropertiesTitle.Text = aaGraphicEditorResource.GetString("ScriptEditor.SymbolScripts");
            this.m_labelCustomPropertiesTitle.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_leftSideMiddleTopBorder
            // 
            this.m_leftSideMiddleTopBorder.BackColor = System.Drawing.SystemColors.ActiveCaption;
            this.m_leftSideMiddleTopBorder.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.m_leftSideMiddleTopBorder.GradientStopPosition = 0;
            this.m_leftSideMiddleTopBorder.Location = new System.Drawing.Point(0, 430);
            this.m_leftSideMiddleTopBorder.Name = "m_leftSideMiddleTopBorder";
            this.m_leftSideMiddleTopBorder.Size = new System.Drawing.Size(236, 1);
            this.m_leftSideMiddleTopBorder.TabIndex = 0;
            // 
            // m_leftSideMiddleBottomBorder
            // 
            this.m_leftSideMiddleBottomBorder.BackColor = System.Drawing.SystemColors.ActiveCaption;
            this.m_leftSideMiddleBottomBorder.Dock = System.Windows.Forms.DockStyle.Top;
            this.m_leftSideMiddleBottomBorder.GradientStopPosition = 0;
            this.m_leftSideMiddleBottomBorder.Location = new System.Drawing.Point(0, 0);
            this.m_leftSideMiddleBottomBorder.Name = "m_leftSideMiddleBottomBorder";
            this.m_leftSideMiddleBottomBorder.Size = new System.Drawing.Size(150, 1);
            this.m_leftSideMiddleBottomBorder.TabIndex = 0;
            // 
            // m_leftSideRightBorder
            // 
            this.m_leftSideRightBorder.BackColor = System.Drawing.SystemColors.ActiveCaption;
            this.m_leftSideRightBorder.Dock = System.Windows.Forms.DockStyle.Right;
            this.m_leftSideRightBorder.GradientStopPosition = 0;
            this.m_leftSideRightBorder.Location = new System.Drawing.Point(236, 0);
            this.m_leftSideRightBorder.Name = "m_leftSideRightBorder";
            this.m_leftSideRightBorder.Size = new System.Drawing.Size(1, 431);
            this.m_leftSideRightBorder.TabIndex = 2;
            // 
            // m_rightSideLeftBorder
            // 
            this.m_rightSideLeftBorder.BackColor = System.Drawing.SystemColors.ActiveCaption;
            this.m_rightSideLeftBorder.Dock = System.Windows.Forms.DockStyle.Left;
            this.m_rightSideLeftBorder.GradientStopPosition = 0;
            this.m_rightSideLeftBorder.Location = new System.Drawing.Point(0, 0);
            this.m_rightSideLeftBorder.Name = "m_rightSideLeftBorder";
            this.m_rightSideLeftBorder.Size = new System.Drawing.Size(1, 430);
            this.m_rightSideLeftBorder.TabIndex = 13;
            // 
            // m_aaNamedScriptEditorControl
            // 
            this.m_aaNamedScriptEditorControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_aaNamedScriptEditorControl.Expression = "";
            this.m_aaNamedScriptEditorControl.Location = new System.Drawing.Point(2, 57);
            this.m_aaNamedScriptEditorControl.Name = "m_aaNamedScriptEditorControl";
            this.m_aaNamedScriptEditorControl.ReadOnly = false;
            this.m_aaNamedScriptEditorControl.Size = new System.Drawing.Size(600, 373);
            this.m_aaNamedScriptEditorControl.TabIndex = 3;
            // 
            // m_PredefinedScriptControl
            // 
            this.m_PredefinedScriptControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_PredefinedScriptControl.Location = new System.Drawing.Point(0, 54);
            this.m_PredefinedScriptControl.Name = "m_PredefinedScriptControl";
            this.m_PredefinedScriptControl.ShowShortCut = false;
            this.m_PredefinedScriptControl.Size = new System.Drawing.Size(602, 376);
            this.m_PredefinedScriptControl.TabIndex = 1;
            // 
            // m_rightTitlePanel
            // 
            this.m_rightTitlePanel.Controls.Add(this.m_buttonShowNext);
            this.m_rightTitlePanel.Controls.Add(this.m_buttonShowPrevious);
            this.m_rightTitlePanel.Controls.Add(this.m_buttonClear);
            this.m_rightTitlePanel.Controls.Add(this.m_buttonValidate);
            this.m_rightTitlePanel.Controls.Add(this.m_countLabel);
            this.m_rightTitlePanel.Controls.Add(pictureBox4);
            this.m_rightTitlePanel.Controls.Add(this.m_propertyIcon);
            this.m_rightTitlePanel.Controls.Add(this.m_rightName);
            this.m_rightTitlePanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.m_rightTitlePanel.GradientStopPosition = 0;
            this.m_rightTitlePanel.Location = new System.Drawing.Point(0, 0);
            this.m_rightTitlePanel.Name = "m_rightTitlePanel";
            this.m_rightTitlePanel.Size = new System.Drawing.Size(602, 54);
            this.m_rightTitlePanel.TabIndex = 0;
            // 
            // m_buttonShowNext
            // 
            resources.ApplyResources(this.m_buttonShowNext, "m_buttonShowNext");
            this.m_buttonShowNext.BackColor = System.Drawing.Color.Transparent;
            this.m_buttonShowNext.DialogResult = System.Windows.Forms.DialogResult.None;
            this.m_buttonShowNext.DrawBorderAllways = false;
            this.m_buttonShowNext.Hover = false;
            this.m_buttonShowNext.Image = null;
            this.m_buttonShowNext.Name = "m_buttonShowNext";
            this.m_buttonShowNext.Selected = false;
            this.m_buttonShowNext.Size = new System.Drawing.Size(22, 22);
            this.m_buttonShowNext.TabIndex = 51;
            this.m_toolTip.SetToolTip(this.m_buttonShowNext, aaGraphicEditorResource.GetString("ContainerScript.NextScript"));
            // 
            // m_buttonShowPrevious
            // 
            resources.ApplyResources(this.m_buttonShowPrevious, "m_buttonShowPrevious");
            this.m_buttonShowPrevious.BackColor = System.Drawing.Color.Transparent;
            this.m_buttonShowPrevious.DialogResult = System.Windows.Forms.DialogResult.None;
            this.m_buttonShowPrevious.DrawBorderAllways = false;
            this.m_buttonShowPrevious.Hover = false;
            this.m_buttonShowPrevious.Image = null;
            this.m_buttonShowPrevious.Name = "m_buttonShowPrevious";
            this.m_buttonShowPrevious.Selected = false;
            this.m_buttonShowPrevious.Size = new System.Drawing.Size(22, 22);
            this.m_buttonShowPrevious.TabIndex = 50;
            this.m_toolTip.SetToolTip(this.m_buttonShowPrevious, aaGraphicEditorResource.GetString("ContainerScript.PreviousScript"));
            // 
            // m_buttonClear
            // 
            this.m_buttonClear.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_buttonClear.BackColor = System.Drawing.Color.Transparent;
            this.m_buttonClear.DialogResult = System.Windows.Forms.DialogResult.None;
            this.m_buttonClear.DrawBorderAllways = false;
            this.m_buttonClear.Hover = false;
            this.m_buttonClear.Image = null;
            this.m_buttonClear.Location = new System.Drawing.Point(536, 29);
            this.m_buttonClear.Name = "m_buttonClear";
            this.m_buttonClear.Selected = false;
            this.m_buttonClear.Size = new System.Drawing.Size(22, 22);
            this.m_buttonClear.TabIndex = 52;
            this.m_toolTip.SetToolTip(this.m_buttonClear, aaGraphicEditorResource.GetString("ContainerScript.ClearValue"));
            // 
            // m_buttonValidate
            // 
            this.m_buttonValidate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_buttonValidate.BackColor = System.Drawing.Color.Transparent;
            this.m_buttonValidate.DialogResult = System.Windows.Forms.DialogResult.None;
            this.m_buttonValidate.DrawBorderAllways = false;
            this.m_buttonValidate.Hover = false;
            this.m_buttonValidate.Image = null;
            this.m_buttonValidate.Location = new System.Drawing.Point(566, 29);
            this.m_buttonValidate.Name = "m_buttonValidate";
            this.m_buttonValidate.Selected = false;
            this.m_buttonValidate.Size = new System.Drawing.Size(22, 22);
            this.m_buttonValidate.TabIndex = 53;
            this.m_toolTip.SetToolTip(this.m_buttonValidate, aaGraphicEditorResource.GetString("ContainerScript.ValidateValue"));
            // 
            // m_countLabel
            // 
            this.m_countLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_countLabel.AutoSize = true;
            this.m_countLabel.BackColor = System.Drawing.Color.Transparent;
            this.m_countLabel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_countLabel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.m_countLabel.Location = new System.Drawing.Point(115, 33);
            this.m_countLabel.Name = "m_countLabel";
            this.m_countLabel.Size = new System.Drawing.Size(55, 13);
            this.m_countLabel.TabIndex = 49;
            this.m_countLabel.Text = aaGraphicEditorResource.GetString("ScriptEditor.countLabel");
            this.m_countLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // pictureBox4
            // 
            pictureBox4.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            pictureBox4.BackColor = System.Drawing.SystemColors.ControlText;
            pictureBox4.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            pictureBox4.Location = new System.Drawing.Point(-3, 54);
            pictureBox4.Name = "m_lineRightSeparator";
            pictureBox4.Size = new System.Drawing.Size(2329, 1);
            pictureBox4.TabIndex = 31;
            pictureBox4.TabStop = false;
            // 
            // m_propertyIcon
            // 
            this.m_propertyIcon.BackColor = System.Drawing.Color.Transparent;
            this.m_propertyIcon.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.m_propertyIcon.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_propertyIcon.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.m_propertyIcon.Location = new System.Drawing.Point(5, 4);
            this.m_propertyIcon.Name = "m_propertyIcon";
            this.m_propertyIcon.Size = new System.Drawing.Size(48, 48);
            this.m_propertyIcon.TabIndex = 48;
            this.m_propertyIcon.TabStop = false;
            // 
            // m_rightName
            // 
            this.m_rightName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_rightName.AutoEllipsis = true;
            this.m_rightName.BackColor = System.Drawing.Color.Transparent;
            this.m_rightName.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Bold);
            this.m_rightName.ForeColor = System.Drawing.Color.Black;
            this.m_rightName.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.m_rightName.Location = new System.Drawing.Point(57, 4);
            this.m_rightName.Name = "m_rightName";
            this.m_rightName.Size = new System.Drawing.Size(542, 25);
            this.m_rightName.TabIndex = 0;
            this.m_rightName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_rightSideBottomBorder
            // 
            this.m_rightSideBottomBorder.BackColor = System.Drawing.SystemColors.ActiveCaption;
            this.m_rightSideBottomBorder.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.m_rightSideBottomBorder.GradientStopPosition = 0;
            this.m_rightSideBottomBorder.Location = new System.Drawing.Point(0, 430);
            this.m_rightSideBottomBorder.Name = "m_rightSideBottomBorder";
            this.m_rightSideBottomBorder.Size = new System.Drawing.Size(602, 1);
            this.m_rightSideBottomBorder.TabIndex = 12;
            // 
            // aaContainerScriptEditor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(842, 473);
            this.Controls.Add(this.m_buttonCollapse);
            this.Controls.Add(this.m_buttonOK);
            this.Controls.Add(this.m_buttonCancel);
            this.Controls.Add(this.m_splitPrimaryContainer);
            this.MinimumSize = new System.Drawing.Size(850, 500);
            this.Name = "aaContainerScriptEditor";
            this.ShowInTaskbar = false;
            this.Text = aaGraphicEditorResource.GetString("ScriptEditor.EditScripts");
            this.m_rightTopPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
            this.m_leftBottomPanel.ResumeLayout(false);
            this.m_leftBottomPanel.PerformLayout();
            this.m_leftTopPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.m_splitLeftSide.Panel1.ResumeLayout(false);
            this.m_splitLeftSide.Panel2.ResumeLayout(false);
            this.m_splitLeftSide.ResumeLayout(false);
            this.m_splitPrimaryContainer.Panel1.ResumeLayout(false);
            this.m_splitPrimaryContainer.Panel2.ResumeLayout(false);
            this.m_splitPrimaryContainer.ResumeLayout(false);
            this.m_leftTitlePanel.ResumeLayout(false);
            this.m_leftTitlePanel.PerformLayout();
            this.m_toolStrip.ResumeLayout(false);
            this.m_toolStrip.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(pictureBox3)).EndInit();
            this.m_rightTitlePanel.ResumeLayout(false);
            this.m_rightTitlePanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(pictureBox4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_propertyIcon)).EndInit();
            this.ResumeLayout(false);

        }
    }
}
