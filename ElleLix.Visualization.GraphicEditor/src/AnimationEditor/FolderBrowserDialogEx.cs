/*
 * Wraps one folder browser dialog, created with the wrapper, passing each property and ShowDialog
 * straight through to it.
 */
using System.Windows.Forms;

namespace ElleLix.CommonUI
{
    /// <summary>
    /// Folder picker: the folder browser dialog with its description, new-folder button and the
    /// folder chosen.
    /// </summary>
    public class FolderBrowserDialogEx : System.IDisposable
    {
        private FolderBrowserDialog m_dialog = new FolderBrowserDialog();

        public string Description
        {
            get { return m_dialog.Description; }
            set { m_dialog.Description = value; }
        }

        public bool ShowNewFolderButton
        {
            get { return m_dialog.ShowNewFolderButton; }
            set { m_dialog.ShowNewFolderButton = value; }
        }

        public string SelectedPath
        {
            get { return m_dialog.SelectedPath; }
            set { m_dialog.SelectedPath = value; }
        }

        public DialogResult ShowDialog()
        {
            // Returns OK when the user confirms; SelectedPath then holds the chosen folder.
            return m_dialog.ShowDialog();
        }

        /// <summary>
        /// Releases the wrapped dialog, after which it must not be shown again.
        /// </summary>
        public void Dispose()
        {
            m_dialog.Dispose();
        }
    }
}
