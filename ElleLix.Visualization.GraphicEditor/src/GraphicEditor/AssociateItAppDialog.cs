/*
 * Runs a multi-page wizard inside one fixed dialog, showing a single page at a time in m_mainPanel
 * and swapping pages on Next and Back. Pages are built lazily by the PageType indexer and cached
 * in m_mapPages, so their values survive navigation. NextPage and PreviousPage choose the route
 * from the current page, the option picked on CommonPage1 and m_endPage. Pages read each other's
 * values and toggle buttons through IAssociateItAppContainer, which this form implements. The
 * dialog's size and position are restored from the editor's shared ambient data on Load and saved
 * back when it closes.
 */
using System;
using System.Windows.Forms;
using System.Collections.Specialized;
using System.Drawing;
using System.Security.Permissions;
using System.ComponentModel;
using ElleLix.Visualization.GraphicLibrary;
using ElleLix.Visualization.GraphicEditor.AssociateAppWizard.ApplictaionTemplates;
using ElleLix.Visualization.GraphicEditor.AssociateAppWizard.CustomResolution;
using ElleLix.Diagnostics;

namespace ElleLix.Visualization.GraphicEditor
{
	/// <summary>
	/// This class represents a wizard dialog. It contains multiple pages. Each page is a UserControl. 
	/// </summary>
    public class AssociateItAppDialog : System.Windows.Forms.Form, IAssociateItAppContainer
    {
        /// <summary>
        /// Page shown by the constructor. Assigning StartPage later replaces it, and any start page
        /// other than CommonPage1 makes SelectedOption report ImportExistingApp.
        /// </summary>
        private PageType m_startPage= PageType.CommonPage1;
        /// <summary>
        /// Compared in NextPage. CommonPage2 moves on to ProgressPage only while this stays
        /// ProgressPage, and an end page of ImportPage1 makes ImportPage1 the last step.
        /// </summary>
        private PageType m_endPage=PageType.ProgressPage;

        /// <summary>
        /// storing selected application folder path in this member variable
        /// </summary>
        public String LastSearchPath = String.Empty;
        public String LastAppPath = String.Empty;
        
        /// <summary>
        /// Constructor. Create all required controls.
        /// </summary>
        public AssociateItAppDialog()
        {
            // InitializeComponent must run first, because InitializeInternal sets m_btnCancel's
            // text and calls ChangePage, which adds the start page to m_mainPanel.
            InitializeComponent();
            InitializeInternal();
        }

        /// <summary>
        /// Must be called before the dialog is shown so the Load handler can restore size and
        /// position. Without an editor, both InitializeImportDialog and SavePreferences do nothing.
        /// </summary>
        public void SetGraphicEditorForm(aaGraphicEditorForm graphicEditor) 
        {
            m_graphicEditor = graphicEditor;            
        }


        protected override void Dispose( bool disposing )
        {
            if(disposing)
            {
                if(components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        #region Win Forms Generated Code
        
		/// <summary>
		/// The Cancel button's Click and the form's Closed event both route to OnFinalClose.
		/// Clicking Cancel therefore saves preferences on the click and again when the form closes.
		/// Next is the AcceptButton, so Enter advances the wizard until OperationStatus reassigns
		/// it.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources=
				new System.ComponentModel.ComponentResourceManager(typeof(AssociateItAppDialog));
			this.m_mainPanel=new System.Windows.Forms.Panel();
			this.m_btnCancel=new System.Windows.Forms.Button();
			this.m_btnNext=new System.Windows.Forms.Button();
			this.m_btnBack=new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// m_mainPanel
			// 
			resources.ApplyResources(this.m_mainPanel,"m_mainPanel");
			this.m_mainPanel.Name="m_mainPanel";
			// 
			// m_btnCancel
			// 
			resources.ApplyResources(this.m_btnCancel,"m_btnCancel");
			this.m_btnCancel.DialogResult=System.Windows.Forms.DialogResult.Cancel;
			this.m_btnCancel.Name="m_btnCancel";
			this.m_btnCancel.Click+=new System.EventHandler(this.OnFinalClose);
			// 
			// m_btnNext
			// 
			resources.ApplyResources(this.m_btnNext,"m_btnNext");
			this.m_btnNext.Name="m_btnNext";
			this.m_btnNext.Click+=new System.EventHandler(this.OnNextClick);
			// 
			// m_btnBack
			// 
			resources.ApplyResources(this.m_btnBack,"m_btnBack");
			this.m_btnBack.Name="m_btnBack";
			this.m_btnBack.Click+=new System.EventHandler(this.OnBackClick);
			// 
			// AssociateItAppDialog
			// 
			this.AcceptButton=this.m_btnNext;
			resources.ApplyResources(this,"$this");
			this.CancelButton=this.m_btnCancel;
			this.Controls.Add(this.m_btnBack);
			this.Controls.Add(this.m_btnNext);
			this.Controls.Add(this.m_btnCancel);
			this.Controls.Add(this.m_mainPanel);
			this.FormBorderStyle=System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox=false;
			this.MinimizeBox=false;
			this.Name="AssociateItAppDialog";
			this.ShowInTaskbar=false;
			this.Closed+=new System.EventHandler(this.OnFinalClose);
			this.Load+=new System.EventHandler(this.AssociateItAppDialog_Load);
			this.ResumeLayout(false);

		}
        #endregion
        /// <summary>
        /// Runs after construction and after any SetGraphicEditorForm call made before showing, so
        /// the editor's saved size and position can be applied.
        /// </summary>
        void AssociateItAppDialog_Load(object sender, System.EventArgs e)
        {
            InitializeImportDialog();
        }

        #region IAssociateItAppContainer Members
        IITViewAppObjectInfo IAssociateItAppContainer.ITViewAppObjectInfo
        {
            get
            {
                return m_ITViewAppObjectInfo;
            }
            set
            {
                // Null is rejected so that pages reading this value, such as CommonPage2 taking
                // ObjectTagname in the create flow, always get an object.
                if (value == null)
                {
                    throw new ArgumentNullException();
                }
                m_ITViewAppObjectInfo = value;
            }
        }       

        Operations IAssociateItAppContainer.OperationStatus
        {
            get
            {
                return m_operationStatus;
            }
            set
            {
                m_operationStatus = value;
                // Any status other than Cancelled turns the Cancel button into a visible Done
                // button. Esc is no longer bound to it and Enter presses it. Cancelled binds Esc
                // to that button and removes the Enter binding.
                if (m_operationStatus != Operations.Cancelled)
                {
                    this.CancelButton = null;                    
                    m_btnCancel.Text=
                        aaGraphicEditorResource.GetString("AssociateAppWizard.EndButtonTextDone");
                    this.AcceptButton = m_btnCancel;
                    m_btnCancel.Visible = true;                   
                }
                else
                {                    
                    this.CancelButton = this.m_btnCancel;   
                    m_btnCancel.Text=
                        aaGraphicEditorResource.GetString("AssociateAppWizard.EndButtonTextDone");

                    this.AcceptButton = null;
                }
            }
        }

        bool IAssociateItAppContainer.CancelButtonEnabled
        {
            get
            {
                return m_btnCancel.Enabled;
            }
            set
            {
                m_btnCancel.Enabled = value;
            }
        }

        bool IAssociateItAppContainer.NextButtonEnabled
        {
            get
            {
                return m_btnNext.Enabled;
            }
            set
            {
                m_btnNext.Enabled = value;
            }
        }

        string IAssociateItAppContainer.ApplicationName
        {
            get
            {
                // Reading this goes through the indexer, which creates CommonPage2 if it has never
                // been shown. In that case the value comes from the page's untouched controls.
                return ((CommonPage2)this[PageType.CommonPage2]).ApplicationName;
            }
        }

        string IAssociateItAppContainer.ApplicationDescription
        {
            get
            {
                return ((CommonPage2)this[PageType.CommonPage2]).ApplicationDescription;
            }
        }

        bool IAssociateItAppContainer.IsInTouchViewApplication
        {
            get
            {
                return ((CommonPage2)this[PageType.CommonPage2]).IsInTouchViewApplication;
            }
        }


        string IAssociateItAppContainer.ApplicationPath
        {
            get
            {
                // The import page holds the folder the user chose. CommonPage2 appends the ini
                // file name to this path when it is entered in the import flow.
                return ((ImportPage1)this[PageType.ImportPage1]).ApplicationPath;
            }
        }

        DialogResult IAssociateItAppContainer.DialogResult
        {
            get
            {
                // Passes through to Form.DialogResult. Setting a value other than None on a modal
                // dialog closes it.
                return DialogResult;
            }
            set
            {
                DialogResult = value;
            }
        }

        void IAssociateItAppContainer.Close()
        {
            Close();
        }
        #endregion

        #region Public Methods & Properties
        /// <summary>
        /// Gets the selected option of association dialog.
        /// </summary>
        public Options SelectedOption
        {
            get
            {
                // When the wizard starts past CommonPage1, as in the smart symbol import case, the
                // option radio buttons were never shown. Import is assumed instead of reading that
                // page's default.
                if (StartPage != PageType.CommonPage1)
                {
                    return Options.ImportExistingApp;
                }

                return ((CommonPage1)this[PageType.CommonPage1]).SelectedOption;
            }
        }

        /// <summary>
        /// Returns the .zip path of the selected tempalte, for create new FSV case
        /// </summary>
        public string TemplatePackageFilePath
        {
            get
            {
                // Like the other CommonPage1 pass-throughs, this creates the page if needed. It
                // can be read even in flows that never displayed the page, and then returns the
                // template control's initial value.
                return ((CommonPage1)this[PageType.CommonPage1]).TemplatePackageFilePath;
            }
        }

        
        /// <summary>
        /// Returns value indicating whether a template is used to create the new application
        /// </summary>
        public bool UseTemplate
        {
            get
            {
                return ((CommonPage1)this[PageType.CommonPage1]).UseTemplate;
            }
        }

        /// <summary>
        /// Returns instance of datastructure that contains the optional galaxy settings overrides 
        /// input by the user 
        /// </summary>
        public OptionalGalaxySettingsOverrides GalaxySettingsOverrides
        {
            get
            {
                return ((CommonPage1)this[PageType.CommonPage1]).GalaxySettingsOverride;
            }
        }

        /// <summary>
        /// Returns value indicating whether the graphic is to override galaxy runtime settings
        /// </summary>
        public bool OverrideGalaxySettings
        {
            get
            {
                return ((CommonPage1)this[PageType.CommonPage1]).OverrideGalaxySettings;
            }
        }

        /// <summary>
        /// Returns value for custom resolution width
        /// </summary>
        public int CustomResolutionWidth
        {
            get
            {
                // Width and height come from CommonPage2's resolution control, which is set up
                // from the template values each time that page is entered.
                return ((CommonPage2)this[PageType.CommonPage2]).CustomResolutionWidth;
            }
        }

        /// <summary>
        /// Returns value for custom resolution height
        /// </summary>
        public int CustomResolutionHeight
        {
            get
            {
                return ((CommonPage2)this[PageType.CommonPage2]).CustomResolutionHeight;
            }
        }
        int isScreenResolution;
        /// <summary>
        /// Returns value for Resoultion type check
        /// </summary>
        public int IsScreenResolution
        {
            get 
            {
                // Read fresh from CommonPage2's resolution control on every access.
                return ((CommonPage2)this[PageType.CommonPage2]).IsScreenResolution;
            }
            set 
            {
                this.isScreenResolution = value;
            }
        
        }

        /// <summary>
        /// Gets/Sets the start page of that dialog
        /// </summary>
        public PageType StartPage
        {
            get
            {
                return m_startPage;
            }
            set
            {
                m_startPage = value;
                // Switches the displayed page at once so m_currentPage matches the new start page,
                // which AdjustBackButtonProperties and SelectedOption rely on.
                ChangePage(this[m_startPage]);
            }
        }

        /// <summary>
        /// Gets/Sets the end page of that dialog
        /// </summary>
        public PageType EndPage
        {
            get
            {
                return m_endPage;
            }
            set
            {
                m_endPage = value;
            }
        }

        /// <summary>
        /// Gets/Sets whether to scan association for managed in touch application or not
        /// </summary>
        public bool FindManagedInTouchApp 
        {
            get
            {
                return m_bFindManagedInTouchApp;
            }
            set
            {
                m_bFindManagedInTouchApp = value;
            }
        
        }

        /// <summary>
        /// Gets the instance of the specific pageType. 
        /// </summary>
        /// <param name="pageType"></param>
        /// <returns></returns>
        public BasePage this[PageType pageType]
        {
            get
            {
                BasePage page = null;

                // Each page is built once per dialog, given this form as its Container before
                // first use, and cached by PageType. A PageType not listed here yields null, which
                // ChangePage ignores.
                switch (pageType)
                {
                    case PageType.CommonPage1:
                        page = (BasePage)m_mapPages[PageType.CommonPage1];
                        // HybridDictionary returns null for a key not yet added, which is the cue
                        // to create and store the page.
                        if (page == null)
                        {
                            page = new CommonPage1();
                            page.Container = (IAssociateItAppContainer) this;
                            m_mapPages[PageType.CommonPage1] = page;
                        }
                        break;

                    case PageType.CommonPage2:
                        page = (BasePage)m_mapPages[PageType.CommonPage2];
                        if (page == null)
                        {
                            page = new CommonPage2();
                            page.Container = (IAssociateItAppContainer) this;
                            m_mapPages[PageType.CommonPage2] = page;
                        }
                        break;

                    case PageType.ImportPage1:
                        page = (BasePage)m_mapPages[PageType.ImportPage1];
                        if (page == null)
                        {
                            page = new ImportPage1();
                            page.Container = (IAssociateItAppContainer) this;
                            m_mapPages[PageType.ImportPage1] = page;
                        }
                        break;

                    case PageType.ProgressPage:
                        page = (BasePage)m_mapPages[PageType.ProgressPage];
                        if (page == null)
                        {
                            page = new ProgressPage();
                            page.Container = (IAssociateItAppContainer) this;
                            m_mapPages[PageType.ProgressPage] = page;
                        }
                        break;
                }
                return page;
            }
        }

        /// <summary>
        /// This method will enable/disable next/back buttons. This method is called when user change 
        /// a page or check info change.
        /// </summary>
        public void AdjustButtonsProperties()
        { 
            // Next is adjusted before Back. Both read m_currentPage, so this must run after
            // ChangePage has switched pages.
            this.AdjustNextButtonProperties();
            this.AdjustBackButtonProperties();   
        }


        #endregion

        #region Private Methods & Properties
        /// <summary>
        /// This property is to retrun the Next page object. In this dialog, it only contains 1 to 4 pages.
        /// </summary>
        private BasePage NextPage
        {
            get
            {
                BasePage nextPage = null;

                // Create flow: CommonPage1, CommonPage2, ProgressPage. Import flow: CommonPage1,
                // ImportPage1, CommonPage2, ProgressPage. A null result, as for ProgressPage or
                // when m_endPage cuts the route short, makes OnNextClick finish the wizard.
                switch (m_currentPage.ThisPageType)
                {   
                    case PageType.CommonPage1:                      
                        if (this.SelectedOption == Options.CreateNewApp)
                        {
                            nextPage = this[PageType.CommonPage2];
                        }
                        else
                        {
                            nextPage = this[PageType.ImportPage1];
                        }
                        break;

                    case PageType.CommonPage2:
                        // With any other end page, CommonPage2 is the last step and Next completes
                        // the dialog.
                        if (m_endPage == PageType.ProgressPage)
                        {
                            nextPage = this[PageType.ProgressPage];
                        }
                        break;

                    case PageType.ImportPage1:
                        // When the end page is ImportPage1, the route stops here and Next
                        // completes the dialog.
                        if (m_endPage != PageType.ImportPage1)
                        {
                            nextPage = this[PageType.CommonPage2];
                        }
                        break;
                }
                return nextPage;
            }
        }

        /// <summary>
        /// This property is to retrun the previous page object.
        /// </summary>
        private BasePage PreviousPage
        {
            get
            {
                BasePage previousPage = null;

                // Mirrors NextPage: CommonPage2 returns to whichever page led to it, using the
                // same SelectedOption test. CommonPage1 has no previous page and yields null,
                // which OnBackClick ignores.
                switch (m_currentPage.ThisPageType)
                {   
                    case PageType.CommonPage2:
                        if (this.SelectedOption == Options.CreateNewApp)
                        {
                            previousPage = this[PageType.CommonPage1];
                        }
                        else
                        {
                            previousPage = this[PageType.ImportPage1];
                        }
                        break;

                    case PageType.ImportPage1:
                        previousPage = this[PageType.CommonPage1];
                        break;

                    case PageType.ProgressPage:
                        previousPage = this[PageType.CommonPage2];
                        break;
                }
                return previousPage;
            }
        }

       

        /// <summary>
        /// Initialize some internal variables. It is called by Constructor
        /// </summary>
        private void InitializeInternal()
        {
            // Order matters: the page map must exist before the indexer is used to build and show
            // the start page.
            m_operationStatus = Operations.None;
            m_btnCancel.Text=
                aaGraphicEditorResource.GetString("AssociateAppWizard.EndButtonTextCancel");
            m_mapPages = new HybridDictionary();
            ChangePage(this[m_startPage]);
        }

        /// <summary>
        /// This method is to switch from current page to the target page.
        /// </summary>
        /// <param name="page"></param>
        private void ChangePage(BasePage page)
        {
            if (page != null)
            {        
                m_mainPanel.SuspendLayout();
                // The old page is hidden and detached from the panel but kept in m_mapPages, so
                // its control values remain when it is shown again.
                if (m_currentPage != null)
                {
                    m_currentPage.Visible = false;
                    m_mainPanel.Controls.Remove(m_currentPage);
                }

                m_currentPage = page;
                // The space below the panel is measured before the switch and preserved, so the
                // form changes height only by the page's height. Example: form height 400, panel
                // top 10 and panel height 300 leave 90. A page 250 high then gives a form height
                // of 250 + 10 + 90 = 350.
                int height = this.Height - (m_mainPanel.Top + m_mainPanel.Height);
                int left = m_mainPanel.Left;
                this.Height = m_currentPage.Height + m_mainPanel.Top + height;
                m_mainPanel.Controls.Add(m_currentPage);
                m_currentPage.Location = new Point(0, 0);
                m_currentPage.Dock = DockStyle.Fill;
                m_currentPage.Visible = true;
                m_currentPage.TabIndex = 0;
                // Called on every entry, not only the first, so pages refresh from earlier pages
                // each time they are shown.
                m_currentPage.OnPageLoading();
                              
                m_mainPanel.ResumeLayout(true);
                // The panel holds only the page just added, so this focuses the new page.
                m_mainPanel.Controls[0].Focus();
            }
        }

        /// <summary>
        /// This method will enable/disable next buttons. This method is called when user change 
        /// a page or check info change.
        /// </summary>
        private void AdjustNextButtonProperties()
        {
            PageType currentPageType = m_currentPage.ThisPageType;

            // Relies on the numeric order of PageType: every type from CommonPage1 up to, but not
            // including, ProgressPage shows Next.
            if ((int)currentPageType >= (int)PageType.CommonPage1 && (int)currentPageType < (int)PageType.ProgressPage)
            {
                m_btnNext.Visible = true;
            }
            else if (currentPageType == PageType.ProgressPage)
            {
                m_btnNext.Visible = false;
            }
            else
            {
                m_btnNext.Visible = false;
            }

            if (m_btnNext.Visible == true)
            {
                // Next is enabled only while the page reports valid data. CommonPage2, for
                // example, reports false while its name box is empty or blank.
                m_btnNext.Enabled = m_currentPage.IsValidCurrentData;
            }
        }

        private void AdjustBackButtonProperties()
        {
            PageType currentPageType = m_currentPage.ThisPageType;
            switch (currentPageType)
            {
                case PageType.CommonPage2:
                    m_btnBack.Visible = true;
                    m_btnBack.Enabled = true;
                    break;

                case PageType.ImportPage1:
                    //if this is the first page(for smart symbol import case), hide this button
                    if (m_startPage == PageType.ImportPage1)
                    {
                        m_btnBack.Visible = false;
                    }
                    else
                    {
                        m_btnBack.Visible = true;
                    }
                    m_btnBack.Enabled = true;
                    break;

                case PageType.CommonPage1:
                case PageType.ProgressPage:
                    // Back is hidden on these pages, and its Enabled state is left as it was.
                    m_btnBack.Visible = false;
                    break;

                default:
                    m_btnBack.Visible = false;
                    break;
            }
        }       
      
        /// <summary>
        /// this method will be called when next button is clicked.
        /// </summary>
        /// <param name="sender"> object </param>
        /// <param name="e"> event argument </param>
        private void OnNextClick(object sender, System.EventArgs e)
        {
            BasePage page = this.NextPage;

            Point windowLocation = this.PointToScreen(Location);

            if (page != null)
            {
                // Validation runs only when moving forward. A page that fails ValidateData stays
                // shown and the buttons are not changed.
                if (m_currentPage.ValidateData())
                {
                    ChangePage(page);
                    AdjustButtonsProperties();
                }             
            }
            else
            {
                if (m_currentPage.ValidateData())
                {
                    // Marking Complete before Close lets OnFinalClose, reached through the Closed
                    // event, set DialogResult to Yes.
                    m_operationStatus = Operations.Complete;
                    Close();
                }
            }
        }
        /// <summary>
        /// this method will be called when Back button is clicked.
        /// </summary>
        /// <param name="sender"> object </param>
        /// <param name="e"> event argument </param>
        private void OnBackClick(object sender, System.EventArgs e)
        {
            // Going back does not validate, so a page can be left with invalid data.
            BasePage page = this.PreviousPage;
            if (page != null)
            {
                ChangePage(page);
                AdjustButtonsProperties();
            }
        }

        /// <summary>
        /// This method will be called when user close this dialog.
        /// </summary>
        /// <param name="sender"> object </param>
        /// <param name="e"> event argument </param>
        private void OnFinalClose(object sender, System.EventArgs e)
        {
            // Preferences are saved on every close whatever the outcome. Only a completed wizard
            // overrides the result with Yes.
            SavePreferences();
            if (m_operationStatus == Operations.Complete)
            {
                DialogResult = DialogResult.Yes;
            }
        }
        
        #endregion

        #region Smart Symbol Import Methods
        /// <summary>
        /// this method is to retrieve and apply session variable value for
        /// Smart Symbol import dialog
        /// </summary>
        internal void InitializeImportDialog()
        {
            try
            {
                // Without an editor or its shared data, nothing is restored and the designer size
                // and position stay.
                if (m_graphicEditor != null)
                {
                    if (m_graphicEditor.SharedAmbientData != null)
                    {
                        // The preferences live in the editor's shared ambient data under the smart
                        // symbol import key, so size and position carry over between openings of
                        // the dialog while that data is kept.
                        m_preferences =
                            m_graphicEditor.SharedAmbientData.GetData(
                                aaSharedAmbientData.aaSharedDataKey.
                                    CE_ImportSmartSymWizardSession) as
                            aaImportSmartSymPreferences;

                        if (m_preferences == null)
                        {
                            // When nothing is stored, a new preferences object is created and
                            // stored back at once, so SavePreferences later updates the same
                            // entry.
                            m_preferences = new aaImportSmartSymPreferences();
                        }

                        if (m_preferences != null)
                        {
                            //store back to the shared data
                            m_graphicEditor.SharedAmbientData.SetData(
                                aaSharedAmbientData.aaSharedDataKey.
                                    CE_ImportSmartSymWizardSession, m_preferences);

                            //initialize dialog size
                            Size dlgSize =
                                new Size(m_preferences.DlgWidth,
                                         m_preferences.DlgHeight);
                            // Size and position are applied only for a positive stored width. The
                            // start position is switched to manual first so the stored location is
                            // used when the form appears.
                            if (m_preferences.DlgWidth > 0)
                            {
                                this.StartPosition = FormStartPosition.Manual;
                                this.Size = dlgSize;
                                this.DesktopLocation = m_preferences.EditorBounds;
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Failures are logged and not rethrown, so the dialog still opens with its
                // designer size.
                String message =
                    String.Format(
                    "Error: Import InTouch SmartSymbol dialog session variable settings failed for the following reason: '{0}'",
                    e.ToString());
                Logger.LogError(message);
            }
        }

         /// <summary>
		/// write back the session variable
		/// </summary>
		private void SavePreferences()
		{
			try
			{
                if (m_graphicEditor != null)
                {
                    // With no shared data there is nowhere to save, so the method returns without
                    // touching m_preferences.
                    if (m_graphicEditor.SharedAmbientData == null) return;

                    if (m_preferences == null)
                    {
                        m_preferences = new aaImportSmartSymPreferences();
                    }

                    if (m_preferences != null)
                    {
                        // The object is stored first and its fields are updated afterwards. The
                        // recorded location and size are those of the form as it closes.
                        m_graphicEditor.SharedAmbientData.SetData(
                            aaSharedAmbientData.aaSharedDataKey.
                            CE_ImportSmartSymWizardSession, m_preferences);

                        m_preferences.EditorBounds = this.DesktopLocation;
                        m_preferences.DlgHeight = this.Size.Height;
                        m_preferences.DlgWidth = this.Size.Width;
                    }
                }
			} catch ( Exception e )
			{
                // As on load, errors are logged and not rethrown, so a failed save does not stop
                // the form from closing.
                String message =
                    String.Format(
                    "Error: Import InTouch SmartSymbol dialog session variable saving failed for the following reason: '{0}'",
                    e.ToString());
                Logger.LogError(message);
			}
		}

        #endregion

        #region Private Members Management

        private IITViewAppObjectInfo m_ITViewAppObjectInfo;
        /// <summary>
        /// The page now in m_mainPanel. It is set by the constructor's first ChangePage and
        /// replaced on each switch.
        /// </summary>
        private BasePage m_currentPage;    
        /// <summary>
        /// Maps PageType to its cached BasePage. Entries are added only by the indexer.
        /// </summary>
        private HybridDictionary m_mapPages;

        /// <summary>
        /// None at start, Complete after Next on the last page, or whatever a page assigns through
        /// IAssociateItAppContainer.OperationStatus.
        /// </summary>
        private Operations m_operationStatus;
        private bool m_bFindManagedInTouchApp;

        #endregion

        private System.Windows.Forms.Panel m_mainPanel;
		private System.Windows.Forms.Button m_btnCancel;
		private System.Windows.Forms.Button m_btnNext;
		private System.Windows.Forms.Button m_btnBack;
        /// <summary>
        /// Shared with the editor's ambient data: read on Load and updated on every close.
        /// </summary>
        private aaImportSmartSymPreferences m_preferences;
        private aaGraphicEditorForm m_graphicEditor;        

        private System.ComponentModel.Container components=null;
    }
}
