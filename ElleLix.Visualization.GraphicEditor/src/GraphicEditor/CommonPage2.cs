/*
 * Second wizard page, which collects the application name, description, view-application flag and
 * screen resolution. Each time it is entered it refreshes its fields from earlier choices. For a
 * new application the name comes from the object tagname. For an import, the name, description and
 * flag are read from one section of the ini file in the folder chosen on ImportPage1. The trimmed
 * name must not be blank for Next to be enabled or for validation to pass.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using System.Text;
using System.Runtime.InteropServices;
using ElleLix.Visualization.GraphicLibrary;
using ElleLix.Visualization.GraphicEditor.AssociateAppWizard.CustomResolution;
using ElleLix.Visualization.GraphicEditor.AssociateAppWizard.ApplictaionTemplates;

namespace ElleLix.Visualization.GraphicEditor
{
    internal class CommonPage2 : BasePage
    {
        internal CommonPage2()
        {
            InitializeComponent();
            m_myPageType = PageType.CommonPage2;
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
        /// <summary>
        /// Besides the designer layout, this primes the resolution control from
        /// ApplicationTemplateUserControl's static template values. OnPageLoading applies them
        /// again on each entry.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources =
                new System.ComponentModel.ComponentResourceManager(typeof(CommonPage2));
            this.m_lblAppName = new System.Windows.Forms.Label();
            this.m_tbxAppName = new System.Windows.Forms.TextBox();
            this.m_lblDescription = new System.Windows.Forms.Label();
            this.m_tbxDescription = new System.Windows.Forms.TextBox();
            this.m_cbxInTouchViewApplication = new System.Windows.Forms.CheckBox();
            this.m_resolutionControl = new ElleLix.Visualization.GraphicEditor.AssociateAppWizard.CustomResolution.CustomResolutionControl();
            this.m_resolutionControl.SetResolutionType(ApplicationTemplateUserControl.IsTemplate, 
                    ApplicationTemplateUserControl.ResolutionX, 
                    ApplicationTemplateUserControl.ResolutionY);
            this.SuspendLayout();
            // 
            // m_lblAppName
            // 
            resources.ApplyResources(this.m_lblAppName, "m_lblAppName");
            this.m_lblAppName.Name = "m_lblAppName";
            // 
            // m_tbxAppName
            // 
            resources.ApplyResources(this.m_tbxAppName, "m_tbxAppName");
            this.m_tbxAppName.Name = "m_tbxAppName";
            this.m_tbxAppName.TextChanged += new System.EventHandler(this.OnAppNameTextChanged);
            this.m_tbxAppName.Enter += new System.EventHandler(this.ApplicationName_Enter);            
            // 
            // m_lblDescription
            // 
            resources.ApplyResources(this.m_lblDescription, "m_lblDescription");
            this.m_lblDescription.Name = "m_lblDescription";
            // 
            // m_tbxDescription
            // 
            resources.ApplyResources(this.m_tbxDescription, "m_tbxDescription");
            this.m_tbxDescription.Name = "m_tbxDescription";
            this.m_tbxDescription.Enter += new System.EventHandler(this.Description_Enter);            
            // 
            // m_cbxInTouchViewApplication
            // 
            resources.ApplyResources(this.m_cbxInTouchViewApplication, "m_cbxInTouchViewApplication");
            this.m_cbxInTouchViewApplication.Name = "m_cbxInTouchViewApplication";
            // 
            // m_resolutionControl
            // 
            resources.ApplyResources(this.m_resolutionControl, "m_resolutionControl");
            this.m_resolutionControl.Name = "m_resolutionControl";
            // 
            // CommonPage2
            // 
            this.Controls.Add(this.m_tbxDescription);
            this.Controls.Add(this.m_lblDescription);
            this.Controls.Add(this.m_tbxAppName);
            this.Controls.Add(this.m_lblAppName);
            this.Controls.Add(this.m_cbxInTouchViewApplication);
            this.Controls.Add(this.m_resolutionControl);
            this.Name = "CommonPage2";
            resources.ApplyResources(this, "$this");
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        #region private methods
        private void OnAppNameTextChanged(object sender, System.EventArgs e)
        {
            // Asks the dialog to re-evaluate Next on every change, so Next turns on as soon as the
            // name has a non-blank character.
            this.Container.AdjustButtonsProperties();
        }
        #endregion

        #region internal variables
        internal override bool IsValidCurrentData
        {
            get
            {
                return this.m_tbxAppName.Text.Trim() != string.Empty;
            }
        }

        internal string ApplicationName
        {
            get
            {
                // Trimmed, matching the blank check in IsValidCurrentData. The description, by
                // contrast, is returned as typed.
                return this.m_tbxAppName.Text.Trim();
            }
        }

        internal string ApplicationDescription
        {
            get
            {
                return this.m_tbxDescription.Text;
            }
        }

        internal bool IsInTouchViewApplication
        {
            get
            {
                return this.m_cbxInTouchViewApplication.CheckState == CheckState.Checked;
            }
        }

        /// <summary>
        /// Returns value for custom resolution width
        /// </summary>
        internal int CustomResolutionWidth
        {
            get
            {
                return this.m_resolutionControl.CustomResolutionWidth;
            }
        }

        /// <summary>
        /// Returns value for custom resolution height
        /// </summary>
        internal int CustomResolutionHeight
        {
            get
            {
                return this.m_resolutionControl.CustomResolutionHeight;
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
                // Refreshed from the resolution control on every read.
                isScreenResolution = this.m_resolutionControl.SelectedResolution();
                return isScreenResolution;
            }
            set
            {
                this.isScreenResolution = value;
            }

        }
        #endregion

        #region internal methods
        internal override bool ValidateData()
        {
            return IsValidCurrentData;
        }

        internal override void OnPageLoading()
        {
            // The view-application check box can be changed only when creating. For an import it
            // still shows the value read from the ini file.
            m_cbxInTouchViewApplication.Enabled = (this.Container.SelectedOption == Options.CreateNewApp);
           
           // Template values are applied again on every entry because the template may have
           // changed on CommonPage1 since this cached page was last shown.
           m_resolutionControl.SetResolutionType(ApplicationTemplateUserControl.IsTemplate,
                    ApplicationTemplateUserControl.ResolutionX, ApplicationTemplateUserControl.ResolutionY);
            
            if ( Container.SelectedOption == Options.CreateNewApp)
            {
                // In the create flow this overwrites any name typed earlier, each time the page is
                // entered.
                m_tbxAppName.Text = Container.ITViewAppObjectInfo.ObjectTagname;
            }
            else if (Container.SelectedOption == Options.ImportExistingApp)
            {
                try
                {
                    string sTmpValue = "";
                    String sAppName = "";
                    String sAppDesc = "";
                    bool bIsInTouchViewApp = false;
                    uint bufferSize = 32767;  // ini section cannot exceed a total length of 32767 characters

                    // retrieve values from ini file
                    string sIni = this.Container.ApplicationPath + @"\InTouch.ini";
                    // The buffer is unmanaged memory passed to the API call, and it is freed as
                    // soon as its contents are copied.
                    IntPtr pBuffer = Marshal.AllocCoTaskMem((int)bufferSize);

                    // The section comes back as key=value entries, each ending in a null, followed
                    // by one more null. The returned length excludes that final null.
                    uint suIniValuesLen = BasePage.GetPrivateProfileSection("InTouch",
                                                pBuffer,
                                                bufferSize,
                                                sIni);

                    StringBuilder sIniValues = new StringBuilder((int)suIniValuesLen);
                    // Bytes are read one at a time as characters, matching the ANSI form the
                    // DllImport uses by default. The last counted byte, the null ending the final
                    // entry, is dropped. Example: 'A=1', null, 'B=2', null, null returns 8, so
                    // seven bytes are copied and the split yields 'A=1' and 'B=2'. A missing file
                    // returns 0, copies nothing, and leaves the name, description and flag empty
                    // or false.
                    for (int i = 0; i < ((int)suIniValuesLen - 1); i++)
                    {
                        sIniValues.Append((char)Marshal.ReadByte(pBuffer, i));
                    }

                    Marshal.FreeCoTaskMem(pBuffer);

                    string[] saTmpValues = sIniValues.ToString().Split('\0');

                    // process all values in the ini section
                    // altering only the application name and description
                    StringBuilder sIniValue = new StringBuilder(256);
                    for (int i = 0; i < saTmpValues.Length; i++)
                    {
                        sTmpValue = saTmpValues[i];
                        // Entries without '=' are skipped. The key is the text before the first
                        // '='.
                        int iEqual = sTmpValue.IndexOf("=");

                        if (iEqual != -1)
                        {
                            String sKey = sTmpValue.Substring(0, iEqual);

                            // Keys are matched by prefix, so numbered keys such as AppName1 and
                            // AppName2 are all gathered. Name parts are joined with a space:
                            // 'Plant' and 'North' give 'Plant North'.
                            if (sKey.StartsWith("AppName"))
                            {
                                if (sAppName.Length > 0)
                                {
                                    sAppName = sAppName + " ";
                                }

                                // The value is read back through the API, up to 255 characters,
                                // rather than taken from the section text.
                                BasePage.GetPrivateProfileString("InTouch", sKey, "", sIniValue, 255, sIni);

                                //append the part
                                sAppName = sAppName + sIniValue.ToString();
                            }
                            else if (sKey.StartsWith("AppDesc"))
                            {
                                // Description parts are joined with no separator, in the order
                                // they appear in the section.
                                BasePage.GetPrivateProfileString("InTouch", sKey, "", sIniValue, 255, sIni);

                                //append the part
                                sAppDesc = sAppDesc + sIniValue.ToString();
                            }
                            else if (sKey.StartsWith("InTouchView"))
                            {
                                // The flag is true when the value ends in 1. If several keys
                                // match, the last one wins.
                                BasePage.GetPrivateProfileString("InTouch", sKey, "", sIniValue, 255, sIni);

                                //convert to boolean
                                bIsInTouchViewApp = (sIniValue.ToString().EndsWith("1")) ? true : false;
                            }
                        }
                    }

                    // populate the form
                    m_cbxInTouchViewApplication.Checked = bIsInTouchViewApp;
                    // Name and description are replaced even when nothing was found, so text from
                    // an earlier visit is cleared.
                    m_tbxAppName.Text = sAppName;
                    m_tbxDescription.Text = sAppDesc;
                }
                catch (FileNotFoundException)
                {
                }
            }
            // Base initialization runs once, on the first entry, and sets PageInitialized.
            if (PageInitialized == false)
            {
                base.OnPageLoading();
            }
        }   
        #endregion
        #region private methods
             

        /// <summary>
        /// This method makes sure all application name are selected when started typing
        /// </summary>
        private void ApplicationName_Enter(object sender, System.EventArgs e)
        {
            // Selects the whole text so that typing replaces it. (The box is being entered, so it
            // is not focused again: under Mono that raises Enter once more, without end.)
            m_tbxAppName.Select(0, m_tbxAppName.Text.Length);
        }

        /// <summary>
        /// This method makes sure all description name are selected when started typing
        /// </summary>
        private void Description_Enter(object sender, System.EventArgs e)
        {
            // Selecting all the text lets typing replace the description in one go.
            m_tbxDescription.Select(0, m_tbxDescription.Text.Length);
        }
        #endregion

        #region Private Member Variables
        private System.Windows.Forms.Label m_lblAppName;
        private System.Windows.Forms.Label m_lblDescription;
        private System.Windows.Forms.TextBox m_tbxAppName;
        private System.Windows.Forms.TextBox m_tbxDescription;
        CheckBox m_cbxInTouchViewApplication;
        CustomResolutionControl m_resolutionControl;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;
        #endregion
    }
}
