/*
 * Lets the user pick an application template from the *.zip packages in the ApplicationTemplates
 * folder under the installation path, each shown with a thumbnail scaled from the .png of the same
 * name. The list stays empty until ReadThumbnail runs; that method rebuilds the image list,
 * m_packages and the list view items together and in the same order, so a selected item's index is
 * also its package's index. The three Selected properties are all derived from that selected
 * index. OK is enabled only while an item is selected, and activating an item closes the dialog
 * with OK.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace ElleLix.UI.CommonControls.ApplicationTemplates.TemplateBrowser
{
    /// <summary>
    /// Lets the user pick an application template. Templates are the packages (*.zip) in the
    /// ApplicationTemplates folder of the installation; a package's thumbnail is the .png of the
    /// same name beside it.
    /// </summary>
    public class TemplateThumnailBrowser : Form
    {
        private const string TemplatesFolder = "ApplicationTemplates";
        private static readonly Size ThumbnailSize = new Size(96, 72);

        private readonly string m_templatesFolder;
        /// <summary>
        /// Kept in step with the list view items, so item i's package path is m_packages[i];
        /// SelectedPackagePath relies on this.
        /// </summary>
        private readonly List<string> m_packages = new List<string>();
        private ListView m_listView;
        private ImageList m_thumbnails;
        private Button m_buttonOK;
        private Button m_buttonCancel;

        public TemplateThumnailBrowser(string installationPath)
        {
            // A null installation path leaves just the relative folder name.
            m_templatesFolder = Path.Combine(installationPath ?? string.Empty, TemplatesFolder);
            InitializeComponent();
        }

        /// <summary>
        /// Name of the chosen template: its package's file name without the extension.
        /// </summary>
        public string SelectedTemplateName
        {
            get { return SelectedPackagePath == null ? string.Empty : Path.GetFileNameWithoutExtension(SelectedPackagePath); }
        }

        public string SelectedPackagePath
        {
            // Null when nothing is selected; with MultiSelect off, the first selected index is the
            // only one.
            get { return m_listView.SelectedIndices.Count == 0 ? null : m_packages[m_listView.SelectedIndices[0]]; }
        }

        public string SelectedImagePath
        {
            // Gives the .png path whether or not that file exists.
            get { return SelectedPackagePath == null ? string.Empty : Path.ChangeExtension(SelectedPackagePath, ".png"); }
        }

        /// <summary>
        /// Lists the template packages with their thumbnails; a package without one shows blank.
        /// </summary>
        public void ReadThumbnail()
        {
            m_listView.Items.Clear();
            m_thumbnails.Images.Clear();
            m_packages.Clear();
            if (!Directory.Exists(m_templatesFolder))
            {
                return;
            }

            string[] packages = Directory.GetFiles(m_templatesFolder, "*.zip");
            // Sorting case-insensitively in the current culture fixes the list order, so it does
            // not depend on the order the file system returns.
            Array.Sort(packages, StringComparer.CurrentCultureIgnoreCase);
            foreach (string package in packages)
            {
                string imagePath = Path.ChangeExtension(package, ".png");
                // A blank bitmap of the thumbnail size, so a package without a .png still gets an
                // image and keeps its index in step.
                Bitmap thumbnail = new Bitmap(ThumbnailSize.Width, ThumbnailSize.Height);
                if (File.Exists(imagePath))
                {
                    using (Image image = Image.FromFile(imagePath))
                    using (Graphics graphics = Graphics.FromImage(thumbnail))
                    {
                        // Stretches the image to 96 by 72 whatever its proportions; a 200 by 100
                        // picture is squeezed sideways.
                        graphics.DrawImage(image, new Rectangle(Point.Empty, ThumbnailSize));
                    }
                }
                m_thumbnails.Images.Add(thumbnail);
                m_packages.Add(package);
                // The image just added is the last one, so its index is Count - 1.
                m_listView.Items.Add(Path.GetFileNameWithoutExtension(package), m_thumbnails.Images.Count - 1);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The image list is not one of the form's controls, so it is disposed here.
                m_thumbnails.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            m_thumbnails = new ImageList();
            m_thumbnails.ImageSize = ThumbnailSize;
            m_thumbnails.ColorDepth = ColorDepth.Depth32Bit;

            m_listView = new ListView();
            m_listView.Dock = DockStyle.Fill;
            m_listView.LargeImageList = m_thumbnails;
            m_listView.MultiSelect = false;
            m_listView.HideSelection = false;
            m_listView.SelectedIndexChanged += delegate { m_buttonOK.Enabled = m_listView.SelectedIndices.Count > 0; };
            m_listView.ItemActivate += delegate { DialogResult = DialogResult.OK; };

            m_buttonOK = new Button();
            m_buttonOK.Text = "OK";
            m_buttonOK.DialogResult = DialogResult.OK;
            m_buttonOK.Enabled = false;
            m_buttonCancel = new Button();
            m_buttonCancel.Text = "Cancel";
            m_buttonCancel.DialogResult = DialogResult.Cancel;

            FlowLayoutPanel buttons = new FlowLayoutPanel();
            buttons.Dock = DockStyle.Bottom;
            buttons.FlowDirection = FlowDirection.RightToLeft;
            buttons.AutoSize = true;
            buttons.Controls.Add(m_buttonCancel);
            buttons.Controls.Add(m_buttonOK);

            Text = "Application Templates";
            ClientSize = new Size(520, 360);
            StartPosition = FormStartPosition.CenterParent;
            ShowInTaskbar = false;
            MinimizeBox = false;
            AcceptButton = m_buttonOK;
            CancelButton = m_buttonCancel;
            Controls.Add(m_listView);
            Controls.Add(buttons);
        }
    }
}
