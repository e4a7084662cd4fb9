using ElleLix.UI.CommonControls;
using ElleLix.UI.CommonControls.ApplicationTemplates.TemplateBrowser;
using ElleLix.Visualization.GraphicLibrary;
using Microsoft.Win32;
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace ElleLix.Visualization.GraphicEditor.AssociateAppWizard.ApplictaionTemplates
{
    /// <summary>
    /// Helper class used for creating application from templates
    /// </summary>
    internal class ApplicationTemplateHelper : IDisposable
    {
        private const string InTouchInstallPathRegKey = @"Software\Galleto\InTouch\Installation";
        private const int MX_TEMPLATE_NAME_LENGTH = 45;
        private string m_appTemplatesFolder = string.Empty;
        private string m_intouchInstalltionFolder = string.Empty;
        private string m_selectedAppTemplatePath = string.Empty;
        private bool m_useAppTemplate = false;
        private string m_templateName = string.Empty;
        private string m_previewText = string.Empty;
        private OptionalGalaxySettingsOverrides m_overwriteGalaxySymbols = OptionalGalaxySettingsOverrides.None;
        private Image m_templateThumbnail = null;
        private TemplateThumnailBrowser m_templateBrowser = null;

        /// <summary>
        /// Invokes the Tempalte Browser dialog
        /// </summary>
        public void InvokeApplicationTemplateBrowser()
        {
            //check if instance creation required
            if (m_templateBrowser == null)
            {
                // The browser is created once and reused. Thumbnails are read only on first use,
                // behind a busy dialog, so later calls show the cached set.
                m_templateBrowser = new TemplateThumnailBrowser(this.InTouchInstallationPath);
                using (new BusyDialogWrapper(aaGraphicEditorResource.GetString("ApplicationTemplates.ProcessingAppTemplates"), false))
                {
                    //read all the thumbnails
                    m_templateBrowser.ReadThumbnail();
                }
            }

            //show the dialog
            if (m_templateBrowser.ShowDialog() == DialogResult.OK)
            {
                // Cancelling leaves the previous selection and thumbnail unchanged. Preview text
                // keeps the full name; only the display name is shortened.
                m_previewText = m_templateName = m_templateBrowser.SelectedTemplateName;
                m_selectedAppTemplatePath = m_templateBrowser.SelectedPackagePath;
                // Names over 45 characters become the first 42 plus "...", exactly 45. Example: a
                // 50-character name keeps characters 0 to 41.
                if (m_templateName.Length > MX_TEMPLATE_NAME_LENGTH)
                {
                    m_templateName = m_templateName.Substring(0, 42) + "...";
                }

                //remove the old instance
                if (m_templateThumbnail != null)
                {
                    // The previous image is disposed before the new one loads, so a reference
                    // obtained earlier from SelectedTemplateThumbnail must not be used after a new
                    // selection.
                    m_templateThumbnail.Dispose();
                    m_templateThumbnail = null;
                }
                //load the new thumbnail
                if (File.Exists(m_templateBrowser.SelectedImagePath))
                {
                    // Image.FromFile keeps the file locked until the image is disposed. If the
                    // file is missing, the thumbnail stays null.
                    m_templateThumbnail = Image.FromFile(m_templateBrowser.SelectedImagePath);
                }
            }
        }

        /// <summary>
        /// Releases all the resources used
        /// </summary>
        public void Dispose()
        {
            //removes the thumbnail
            if (m_templateThumbnail != null)
            {
                // Fields are set to null after disposal, so calling Dispose again does nothing.
                m_templateThumbnail.Dispose();
                m_templateThumbnail = null;
            }
            //removes the template browser
            if (m_templateBrowser != null)
            {
                m_templateBrowser.Dispose();
                m_templateBrowser = null;
            }
        }        

        /// <summary>
        /// Returns the Application template path
        /// </summary>
        public string AppTemplatesFolderPath
        {
            get
            {
                if (string.IsNullOrWhiteSpace(m_appTemplatesFolder))
                {
                    RegistryKey intouchInstallRegistryKey = Registry.LocalMachine.OpenSubKey(InTouchInstallPathRegKey, false);
                    if (intouchInstallRegistryKey != null)
                    {
                        m_appTemplatesFolder = System.Convert.ToString(intouchInstallRegistryKey.GetValue("InstallPath", string.Empty));
                        intouchInstallRegistryKey.Close();
                    }
                    // Without the registry value this becomes the relative path
                    // "ApplicationTemplates". Being non-empty, it is cached and the registry is
                    // not read again.
                    m_appTemplatesFolder = Path.Combine(m_appTemplatesFolder, @"ApplicationTemplates");
                }
                return m_appTemplatesFolder; 
            }
        }

        /// <summary>
        /// Returns the In Touch view installation path
        /// </summary>
        public string InTouchInstallationPath
        {
            get
            {
                // Only a non-empty result is cached. While the value is missing, the registry is
                // queried on every call.
                if (string.IsNullOrWhiteSpace(m_intouchInstalltionFolder))
                {
                    RegistryKey intouchInstallRegistryKey = Registry.LocalMachine.OpenSubKey(InTouchInstallPathRegKey, false);
                    if (intouchInstallRegistryKey != null)
                    {
                        m_intouchInstalltionFolder = System.Convert.ToString(intouchInstallRegistryKey.GetValue("InstallPath", string.Empty));
                        intouchInstallRegistryKey.Close();
                    }
                }
                return m_intouchInstalltionFolder;
            }
        }

        /// <summary>
        /// Returns or sets the status of the checkbox for "Start with an Application Template"
        /// </summary>
        public bool IsAppTemplatesChecked
        {
            get
            { return this.m_useAppTemplate; }
            set
            { this.m_useAppTemplate = value; }
        }

        /// <summary>
        /// Returns the selected application template package path
        /// </summary>
        public string SelectedAppTemplatePath
        {
            get
            { return this.m_selectedAppTemplatePath; }
        }

        /// <summary>
        /// Returns the selected application template package thumbnail
        /// </summary>
        public Image SelectedTemplateThumbnail
        {
            get
            { return this.m_templateThumbnail; }
        }

        /// <summary>
        /// Returns application template package preview text
        /// </summary>
        public string SelectedPreiewText
        {
            get
            { return this.m_previewText; }
        }

        /// <summary>
        /// Returns application template package name
        /// </summary>
        public string SelectedAppTemplatName
        {
            get
            { return this.m_templateName; }
        }

        /// <summary>
        /// Returns or sets application template settings override
        /// </summary>
        public bool OverrideGalaxySettings 
        {
            // Independent of GalaxySettingsOverride; nothing in this class links the two.
            get;
            set;
        }
        
        /// <summary>
        /// Returns or sets galaxy settings override
        /// </summary>
        public OptionalGalaxySettingsOverrides GalaxySettingsOverride
        {
            get
            { return this.m_overwriteGalaxySymbols; }
            set
            { this.m_overwriteGalaxySymbols = value; }
        }
    }
}
