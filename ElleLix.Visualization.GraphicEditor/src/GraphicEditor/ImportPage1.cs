/*
 * Collects, on the import path, the folder of the application to copy. When the page sits in an
 * AssociateItAppDialog, it keeps two remembered folders on that dialog. LastAppPath fills the box
 * on the first load and is overwritten once the data validates. LastSearchPath is where the folder
 * browser opens when the box is empty. Each edit of the box asks the container to readjust its
 * buttons.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace ElleLix.Visualization.GraphicEditor
{
    /// <summary>
    /// Import path, first page: the folder of the existing application (the one holding its
    /// InTouch.ini).
    /// </summary>
    internal class ImportPage1 : BasePage
    {
        internal ImportPage1()
        {
            InitializeComponent();
            m_myPageType = PageType.ImportPage1;
        }

        private void InitializeComponent()
        {
            m_lblAppPath = new Label();
            m_tbxAppPath = new TextBox();
            m_btnBrowse = new Button();
            SuspendLayout();
            m_lblAppPath.AutoSize = true;
            m_lblAppPath.Location = new System.Drawing.Point(8, 12);
            m_lblAppPath.Name = "m_lblAppPath";
            m_lblAppPath.Text = aaGraphicEditorResource.GetString("AssociateAppWizard.ApplicationFolder");
            m_tbxAppPath.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            m_tbxAppPath.Location = new System.Drawing.Point(8, 32);
            m_tbxAppPath.Name = "m_tbxAppPath";
            m_tbxAppPath.Size = new System.Drawing.Size(Width - 100, 20);
            m_tbxAppPath.TextChanged += new EventHandler(OnAppPathTextChanged);
            m_btnBrowse.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            m_btnBrowse.Location = new System.Drawing.Point(Width - 84, 30);
            m_btnBrowse.Name = "m_btnBrowse";
            m_btnBrowse.Size = new System.Drawing.Size(76, 23);
            m_btnBrowse.Text = aaGraphicEditorResource.GetString("AssociateAppWizard.Browse");
            m_btnBrowse.Click += new EventHandler(OnBrowseClick);
            Controls.Add(m_lblAppPath);
            Controls.Add(m_tbxAppPath);
            Controls.Add(m_btnBrowse);
            Name = "ImportPage1";
            ResumeLayout(false);
            PerformLayout();
        }

        internal string ApplicationPath
        {
            get { return m_tbxAppPath.Text.Trim(); }
        }

        /// <summary>
        /// The folder must hold an application: its InTouch.ini.
        /// </summary>
        internal override bool IsValidCurrentData
        {
            // The length test comes first, so an empty box counts as invalid instead of being
            // combined into a bare "InTouch.ini" looked up in the working folder.
            get { return ApplicationPath.Length > 0 && File.Exists(Path.Combine(ApplicationPath, "InTouch.ini")); }
        }

        internal override bool ValidateData()
        {
            if (!IsValidCurrentData)
            {
                return false;
            }
            AssociateItAppDialog dialog = Container as AssociateItAppDialog;
            if (dialog != null)
            {
                // Only a folder that passed the check above is remembered.
                dialog.LastAppPath = ApplicationPath;
            }
            return true;
        }

        internal override void OnPageLoading()
        {
            // The folder chosen last time is offered the first time the page is shown.
            AssociateItAppDialog dialog = Container as AssociateItAppDialog;
            if (!PageInitialized && dialog != null)
            {
                m_tbxAppPath.Text = dialog.LastAppPath;
            }
            base.OnPageLoading();
        }

        private void OnAppPathTextChanged(object sender, EventArgs e)
        {
            Container.AdjustButtonsProperties();
        }

        private void OnBrowseClick(object sender, EventArgs e)
        {
            AssociateItAppDialog dialog = Container as AssociateItAppDialog;
            using (FolderBrowserDialog browser = new FolderBrowserDialog())
            {
                // Reads as (text present or no dialog) ? text : LastSearchPath, so an empty box
                // inside the dialog opens at the last search folder.
                browser.SelectedPath = ApplicationPath.Length > 0 || dialog == null ? ApplicationPath : dialog.LastSearchPath;
                if (browser.ShowDialog(this) == DialogResult.OK)
                {
                    m_tbxAppPath.Text = browser.SelectedPath;
                    if (dialog != null)
                    {
                        // The parent is kept, so choosing "C:\Apps\Plant" leaves "C:\Apps" for the
                        // next search; a root such as "C:\" has no parent, GetDirectoryName gives
                        // null and the root itself is kept.
                        dialog.LastSearchPath = Path.GetDirectoryName(browser.SelectedPath) ?? browser.SelectedPath;
                    }
                }
            }
        }

        private Label m_lblAppPath;
        private TextBox m_tbxAppPath;
        private Button m_btnBrowse;
    }
}
