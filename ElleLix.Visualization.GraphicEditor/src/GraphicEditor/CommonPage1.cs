/*
 * First wizard page, where the user chooses between creating a new application and importing an
 * existing one. Template use, settings overrides and the template package path all come from the
 * embedded ApplicationTemplateUserControl. This page exposes those values and keeps the control in
 * step with the radio buttons.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using ElleLix.Visualization.GraphicEditor.AssociateAppWizard.ApplictaionTemplates;

namespace ElleLix.Visualization.GraphicEditor
{
    internal class CommonPage1 : BasePage
    {        
        internal CommonPage1()
        {
            InitializeComponent();
            m_myPageType = PageType.CommonPage1;
        }

        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        #region Component Designer generated code
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources =
                new System.ComponentModel.ComponentResourceManager(typeof(CommonPage1));
            this.m_grpbAssociationOptions = new System.Windows.Forms.GroupBox();
            this.m_AppTemplateControl = new ElleLix.Visualization.GraphicEditor.AssociateAppWizard.ApplictaionTemplates.ApplicationTemplateUserControl();
            this.m_rdbImport = new System.Windows.Forms.RadioButton();
            this.m_rdbCreate = new System.Windows.Forms.RadioButton();
            this.m_grpbAssociationOptions.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_grpbAssociationOptions
            // 
            resources.ApplyResources(this.m_grpbAssociationOptions, "m_grpbAssociationOptions");
            this.m_grpbAssociationOptions.Controls.Add(this.m_AppTemplateControl);
            this.m_grpbAssociationOptions.Controls.Add(this.m_rdbImport);
            this.m_grpbAssociationOptions.Controls.Add(this.m_rdbCreate);
            this.m_grpbAssociationOptions.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.m_grpbAssociationOptions.Name = "m_grpbAssociationOptions";
            this.m_grpbAssociationOptions.TabStop = false;
            // 
            // m_AppTemplateControl
            // 
            resources.ApplyResources(this.m_AppTemplateControl, "m_AppTemplateControl");
            this.m_AppTemplateControl.Name = "m_AppTemplateControl";
            // 
            // m_rdbImport
            // 
            resources.ApplyResources(this.m_rdbImport, "m_rdbImport");
            this.m_rdbImport.Name = "m_rdbImport";
            this.m_rdbImport.CheckedChanged += new System.EventHandler(this.m_rdbCreateImportCheckChanged);
            // 
            // m_rdbCreate
            // 
            this.m_rdbCreate.Checked = true;
            resources.ApplyResources(this.m_rdbCreate, "m_rdbCreate");
            this.m_rdbCreate.Name = "m_rdbCreate";
            this.m_rdbCreate.TabStop = true;
            this.m_rdbCreate.CheckedChanged += new System.EventHandler(this.m_rdbCreateImportCheckChanged);
            // 
            // CommonPage1
            // 
            this.Controls.Add(this.m_grpbAssociationOptions);
            this.Name = "CommonPage1";
            resources.ApplyResources(this, "$this");
            this.m_grpbAssociationOptions.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        #region internal variables
        internal Options SelectedOption
        {
            get
            {
                // The create radio button starts checked in InitializeComponent, so CreateNewApp
                // is the answer until the user picks import.
                if (this.m_rdbCreate.Checked)
                {
                    return Options.CreateNewApp;
                }

                return Options.ImportExistingApp;
            }
        }

        internal bool UseTemplate
        {

            get
            {
                
                return this.m_AppTemplateControl.UseTemplate;
            
            }
        
        }

        /// <summary>
        /// Gets user input for whether to override galaxy settings 
        /// </summary>
        internal bool OverrideGalaxySettings
        {
            get
            {
                return m_AppTemplateControl.OverrideGalaxySettings;
            }
        }
        /// <summary>
        /// Gets user input of galaxy runtime settings overrides 
        /// </summary>
        internal OptionalGalaxySettingsOverrides GalaxySettingsOverride
        {
            get
            {
                return m_AppTemplateControl.GalaxySettingsOverride;
            }
        }

        internal string TemplatePackageFilePath
        {
            get
            {
                return m_AppTemplateControl.TemplatePackageFilePath ;
            }
        }
        #endregion

        #region Internal Methods
        internal override bool ValidateData()
        {
            // Moving on from this page succeeds only if the template control accepts its current
            // input.
            return m_AppTemplateControl.ValidateData();
        }
        #endregion

        #region Private methods
        /// <summary>
        /// Both radio buttons share this handler, so one switch runs it twice: once for the button
        /// unchecked and once for the one checked. Template controls become usable only in the
        /// create case, and only while the template option is ticked.
        /// </summary>
        private void m_rdbCreateImportCheckChanged(object sender, System.EventArgs e)
        {
            m_AppTemplateControl.EnableUseTemplate = m_rdbCreate.Checked;
            m_AppTemplateControl.
                UpdateAppTemplateUIControls(m_rdbCreate.Checked &&
                                            m_AppTemplateControl.UseTemplate);
            m_AppTemplateControl.UpdateNextButtonState( );
        }


        internal override void OnPageLoading()
        {
            // The dialog sets Container after construction, so it is handed to the template
            // control here, on entry, before the Next button state is refreshed.
            m_AppTemplateControl.ParentConatiner = Container;
            m_AppTemplateControl.UpdateNextButtonState();
            base.OnPageLoading ();
        }
        
        #endregion

        #region Private Members

        private System.Windows.Forms.GroupBox m_grpbAssociationOptions;
        private System.Windows.Forms.RadioButton m_rdbCreate;
        private System.Windows.Forms.RadioButton m_rdbImport;
        private ApplicationTemplateUserControl m_AppTemplateControl;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;
        #endregion
    }       
}
