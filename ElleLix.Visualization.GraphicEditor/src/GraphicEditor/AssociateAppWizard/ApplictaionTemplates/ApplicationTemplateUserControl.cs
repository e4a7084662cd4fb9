/*
 * Holds the wizard's template choice. A helper owns the browser, the selected path, the thumbnail
 * and the override settings. Browsing fills the thumbnail, name and tooltip, then reads the
 * resolution from the package, then re-enables the controls and rechecks the wizard's Next button.
 * IsTemplate and the resolutions are static, so other pages read the last values set by any
 * instance.
 */
using System;
using System.Drawing;
using System.IO;
using System.IO.Compression;
using System.Text;
using System.Windows.Forms;

namespace ElleLix.Visualization.GraphicEditor.AssociateAppWizard.ApplictaionTemplates
{
    /// <summary>
    /// The wizard's template choice: whether a new application starts from a template, the
    /// template (picked in the template browser, shown with its thumbnail) and whether it
    /// overrides the galaxy's settings. The chosen template's resolution is what the resolution
    /// page starts from.
    /// </summary>
    public class ApplicationTemplateUserControl : UserControl
    {
        /// <summary>
        /// The helper is disposed together with this control in Dispose.
        /// </summary>
        private ApplicationTemplateHelper m_templateHelper = new ApplicationTemplateHelper();
        private CheckBox m_chkUseTemplate;
        private Button m_btnBrowse;
        private PictureBox m_picThumbnail;
        private Label m_lblTemplateName;
        private CheckBox m_chkOverrideGalaxySettings;

        public ApplicationTemplateUserControl()
        {
            InitializeComponent();
            // Starting disabled also resets the static IsTemplate to false, clearing any value
            // left by an earlier instance.
            UpdateAppTemplateUIControls(false);
        }

        /// <summary>
        /// True while a new application is to be made from a chosen template.
        /// </summary>
        internal static bool IsTemplate { get; private set; }

        /// <summary>
        /// The chosen template's resolution; 0 where the template gives none.
        /// </summary>
        internal static int ResolutionX { get; private set; }

        /// <summary>
        /// Set together with ResolutionX, and reset with it, by ReadTemplateResolution.
        /// </summary>
        internal static int ResolutionY { get; private set; }

        /// <summary>
        /// The wizard host whose Next button follows ValidateData; while it is null,
        /// UpdateNextButtonState does nothing.
        /// </summary>
        internal IAssociateItAppContainer ParentConatiner { get; set; }

        internal bool UseTemplate
        {
            get { return m_chkUseTemplate.Checked; }
        }

        /// <summary>
        /// Whether the template choice can be made (only when creating an application).
        /// </summary>
        internal bool EnableUseTemplate
        {
            get { return m_chkUseTemplate.Enabled; }
            set { m_chkUseTemplate.Enabled = value; }
        }

        internal bool OverrideGalaxySettings
        {
            get { return m_templateHelper.OverrideGalaxySettings; }
        }

        internal OptionalGalaxySettingsOverrides GalaxySettingsOverride
        {
            get { return m_templateHelper.GalaxySettingsOverride; }
        }

        internal string TemplatePackageFilePath
        {
            get { return m_templateHelper.SelectedAppTemplatePath; }
        }

        /// <summary>
        /// A new application that is to start from a template needs a template package.
        /// </summary>
        internal bool ValidateData()
        {
            // Enabled and checked with no file yet gives false; a disabled check box gives true
            // whatever its checked state.
            return !(EnableUseTemplate && UseTemplate) || File.Exists(TemplatePackageFilePath);
        }

        /// <summary>
        /// Enables the browse button, the thumbnail and the override choice.
        /// </summary>
        internal void UpdateAppTemplateUIControls(bool enable)
        {
            m_btnBrowse.Enabled = enable;
            m_picThumbnail.Enabled = enable;
            m_lblTemplateName.Enabled = enable;
            m_chkOverrideGalaxySettings.Enabled = enable;
            // IsTemplate needs both enabled controls and a non-empty path, so ticking the box
            // before browsing leaves it false.
            IsTemplate = enable && TemplatePackageFilePath.Length > 0;
        }

        internal void UpdateNextButtonState()
        {
            if (ParentConatiner != null)
            {
                ParentConatiner.NextButtonEnabled = ValidateData();
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                m_templateHelper.Dispose();
            }
            base.Dispose(disposing);
        }

        private void OnUseTemplateCheckedChanged(object sender, EventArgs e)
        {
            // The helper learns the check state first, the controls follow it, and only then is
            // Next re-evaluated.
            m_templateHelper.IsAppTemplatesChecked = UseTemplate;
            UpdateAppTemplateUIControls(EnableUseTemplate && UseTemplate);
            UpdateNextButtonState();
        }

        private void OnOverrideGalaxySettingsCheckedChanged(object sender, EventArgs e)
        {
            // The helper stores the override choice, and OverrideGalaxySettings reads it back from
            // there.
            m_templateHelper.OverrideGalaxySettings = m_chkOverrideGalaxySettings.Checked;
        }

        private void OnBrowseClick(object sender, EventArgs e)
        {
            m_templateHelper.InvokeApplicationTemplateBrowser();
            m_picThumbnail.Image = m_templateHelper.SelectedTemplateThumbnail;
            m_lblTemplateName.Text = m_templateHelper.SelectedAppTemplatName;
            m_toolTip.SetToolTip(m_lblTemplateName, m_templateHelper.SelectedPreiewText);
            // The resolution is read from whatever path the browser leaves in the helper; a path
            // that does not exist gives 0 for both.
            ReadTemplateResolution(TemplatePackageFilePath);
            // The controls are enabled whatever the browser returned, so IsTemplate becomes true
            // once the path is non-empty.
            UpdateAppTemplateUIControls(true);
            UpdateNextButtonState();
        }

        /// <summary>
        /// Reads ResolutionX and ResolutionY of the [InTouch] section of the package's InTouch.ini.
        /// </summary>
        private static void ReadTemplateResolution(string packagePath)
        {
            ResolutionX = 0;
            ResolutionY = 0;
            if (!File.Exists(packagePath))
            {
                return;
            }
            // The entry is copied to a temporary file because the ini read takes a file path; the
            // finally block deletes that file either way.
            string ini = Path.GetTempFileName();
            try
            {
                using (ZipArchive package = ZipFile.OpenRead(packagePath))
                {
                    foreach (ZipArchiveEntry entry in package.Entries)
                    {
                        // Only an entry named InTouch.ini at the package root matches, in any
                        // letter case, and the first match ends the search.
                        if (entry.FullName.Equals("InTouch.ini", StringComparison.OrdinalIgnoreCase))
                        {
                            entry.ExtractToFile(ini, true);
                            StringBuilder value = new StringBuilder(32);
                            // Both the "0" default and the TryParse fallback give 0. A value of
                            // 1920 gives ResolutionX 1920, while a blank or non-numeric value
                            // gives 0. The same buffer is reused for ResolutionY.
                            BasePage.GetPrivateProfileString("InTouch", "ResolutionX", "0", value, 32, ini);
                            int resolution;
                            ResolutionX = int.TryParse(value.ToString(), out resolution) ? resolution : 0;
                            BasePage.GetPrivateProfileString("InTouch", "ResolutionY", "0", value, 32, ini);
                            ResolutionY = int.TryParse(value.ToString(), out resolution) ? resolution : 0;
                            break;
                        }
                    }
                }
            }
            catch (InvalidDataException)
            {
                // Not a package: the template gives no resolution.
            }
            finally
            {
                File.Delete(ini);
            }
        }

        /// <summary>
        /// The check-box handlers are wired here, so they run on every change of Checked, whether
        /// it comes from the user or from code.
        /// </summary>
        private void InitializeComponent()
        {
            m_toolTip = new ToolTip();
            m_chkUseTemplate = new CheckBox();
            m_btnBrowse = new Button();
            m_picThumbnail = new PictureBox();
            m_lblTemplateName = new Label();
            m_chkOverrideGalaxySettings = new CheckBox();
            SuspendLayout();
            m_chkUseTemplate.AutoSize = true;
            m_chkUseTemplate.Location = new Point(0, 0);
            m_chkUseTemplate.Name = "m_chkUseTemplate";
            m_chkUseTemplate.Text = aaGraphicEditorResource.GetString("ApplicationTemplates.UseTemplate");
            m_chkUseTemplate.CheckedChanged += new EventHandler(OnUseTemplateCheckedChanged);
            m_picThumbnail.BorderStyle = BorderStyle.FixedSingle;
            m_picThumbnail.Location = new Point(16, 24);
            m_picThumbnail.Name = "m_picThumbnail";
            m_picThumbnail.Size = new Size(96, 72);
            m_picThumbnail.SizeMode = PictureBoxSizeMode.Zoom;
            m_lblTemplateName.Location = new Point(120, 24);
            m_lblTemplateName.Name = "m_lblTemplateName";
            m_lblTemplateName.Size = new Size(200, 40);
            m_btnBrowse.Location = new Point(120, 70);
            m_btnBrowse.Name = "m_btnBrowse";
            m_btnBrowse.Size = new Size(90, 23);
            m_btnBrowse.Text = aaGraphicEditorResource.GetString("ApplicationTemplates.Browse");
            m_btnBrowse.Click += new EventHandler(OnBrowseClick);
            m_chkOverrideGalaxySettings.AutoSize = true;
            m_chkOverrideGalaxySettings.Location = new Point(16, 102);
            m_chkOverrideGalaxySettings.Name = "m_chkOverrideGalaxySettings";
            m_chkOverrideGalaxySettings.Text = aaGraphicEditorResource.GetString("ApplicationTemplates.OverrideGalaxySettings");
            m_chkOverrideGalaxySettings.CheckedChanged += new EventHandler(OnOverrideGalaxySettingsCheckedChanged);
            Controls.Add(m_chkUseTemplate);
            Controls.Add(m_picThumbnail);
            Controls.Add(m_lblTemplateName);
            Controls.Add(m_btnBrowse);
            Controls.Add(m_chkOverrideGalaxySettings);
            Name = "ApplicationTemplateUserControl";
            Size = new Size(330, 124);
            ResumeLayout(false);
            PerformLayout();
        }

        /// <summary>
        /// Shows the selected template's preview text when the pointer is over the template name.
        /// </summary>
        private ToolTip m_toolTip;
    }
}
