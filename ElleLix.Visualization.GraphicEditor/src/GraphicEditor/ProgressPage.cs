/*
 * Does the wizard's work synchronously while the last page loads, with Cancel disabled until it
 * ends either way. Import copies the chosen folder into the object's application folder and tracks
 * the bytes on the progress bar; create only makes sure the folder exists. Both paths then rewrite
 * the InTouch section of that folder's InTouch.ini and set OperationStatus to Complete. Any
 * exception from the copy or the writes is logged, shown in the status label and sets Failed,
 * leaving the bar where it stopped.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using ElleLix.Diagnostics;

namespace ElleLix.Visualization.GraphicEditor
{
    /// <summary>
    /// Last page: sets up the application in the object's folder. An imported application is
    /// copied there first, with the copy's progress shown; then its InTouch.ini is given the name,
    /// description and view-application flag of the second page.
    /// </summary>
    internal class ProgressPage : BasePage
    {
        internal ProgressPage()
        {
            InitializeComponent();
            m_myPageType = PageType.ProgressPage;
        }

        private void InitializeComponent()
        {
            m_lblStatus = new Label();
            m_progressBar = new ProgressBar();
            SuspendLayout();
            m_lblStatus.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            m_lblStatus.Location = new System.Drawing.Point(8, 12);
            m_lblStatus.Name = "m_lblStatus";
            m_lblStatus.Size = new System.Drawing.Size(Width - 16, 40);
            m_progressBar.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            m_progressBar.Location = new System.Drawing.Point(8, 56);
            m_progressBar.Name = "m_progressBar";
            m_progressBar.Size = new System.Drawing.Size(Width - 16, 20);
            Controls.Add(m_lblStatus);
            Controls.Add(m_progressBar);
            Name = "ProgressPage";
            ResumeLayout(false);
        }

        internal override void OnPageLoading()
        {
            base.OnPageLoading();
            Container.CancelButtonEnabled = false;
            string folder = Container.ITViewAppObjectInfo.ApplicationFolder;
            try
            {
                if (Container.SelectedOption == Options.ImportExistingApp)
                {
                    m_lblStatus.Text = aaGraphicEditorResource.GetString("AssociateAppWizard.Copying");
                    // The folder's byte total may exceed the int range of Maximum, so a folder
                    // over about 2 GB is clamped and the bar reads full before the copy ends.
                    m_progressBar.Maximum = (int)Math.Min(int.MaxValue, FileSystem.TotalBytes(Container.ApplicationPath));
                    FileSystem fileSystem = new FileSystem();
                    fileSystem.FileCopied += OnFileCopied;
                    long bytesCopied;
                    bool cancel;
                    fileSystem.CopyDirectory(Container.ApplicationPath, folder, out bytesCopied, out cancel);
                }
                else
                {
                    // For a new application the ini file is created by the first profile write
                    // below.
                    Directory.CreateDirectory(folder);
                }

                string ini = Path.Combine(folder, "InTouch.ini");
                // This must come before the writes, since removing every AppName and AppDesc key
                // afterwards would also delete the keys just written.
                RemoveNameAndDescriptionParts(ini);
                WritePrivateProfileString("InTouch", "AppName", Container.ApplicationName, ini);
                WritePrivateProfileString("InTouch", "AppDesc", Container.ApplicationDescription, ini);
                WritePrivateProfileString("InTouch", "InTouchView", Container.IsInTouchViewApplication ? "1" : "0", ini);
                m_progressBar.Value = m_progressBar.Maximum;
                m_lblStatus.Text = aaGraphicEditorResource.GetString("AssociateAppWizard.Complete");
                Container.OperationStatus = Operations.Complete;
            }
            catch (Exception e)
            {
                Logger.LogError(() => "Associating the application failed: " + e);
                m_lblStatus.Text = string.Format(aaGraphicEditorResource.GetString("AssociateAppWizard.Failed"), e.Message);
                Container.OperationStatus = Operations.Failed;
            }
            Container.CancelButtonEnabled = true;
        }

        /// <summary>
        /// A name or description split over several keys (AppName, AppName2, ...) is read back
        /// joined, so the parts an imported application brings go before the page's text is written.
        /// </summary>
        private static void RemoveNameAndDescriptionParts(string ini)
        {
            const int bufferSize = 32767;
            IntPtr buffer = Marshal.AllocCoTaskMem(bufferSize);
            uint length = GetPrivateProfileSection("InTouch", buffer, bufferSize, ini);
            // The section comes back as key=value entries separated by NUL characters. The empty
            // piece after the last separator, or the single empty piece from a missing file or
            // section (length 0), has no '=' and is skipped below.
            string[] entries = Marshal.PtrToStringAnsi(buffer, (int)length).Split('\0');
            Marshal.FreeCoTaskMem(buffer);
            foreach (string entry in entries)
            {
                int equal = entry.IndexOf('=');
                if (equal > 0 && (entry.StartsWith("AppName") || entry.StartsWith("AppDesc")))
                {
                    // Writing a null value deletes the key, whether it is the plain AppName or
                    // AppDesc or a numbered part.
                    WritePrivateProfileString("InTouch", entry.Substring(0, equal), null, ini);
                }
            }
        }

        private void OnFileCopied(string fileName, long totalBytesCopied, ref bool cancel)
        {
            // The count handed in restarts in each subfolder, so the page keeps its own.
            m_bytesCopied += new FileInfo(fileName).Length;
            // The clamp keeps Value within Maximum, which a ProgressBar requires, when the running
            // sum outgrows a clamped total.
            m_progressBar.Value = (int)Math.Min(m_progressBar.Maximum, m_bytesCopied);
        }

        private Label m_lblStatus;
        private ProgressBar m_progressBar;
        private long m_bytesCopied;
    }
}
