using System;
using System.Drawing;
using System.Windows.Forms;

namespace ElleLix.UI.CommonControls
{
    /// <summary>
    /// Shows a small window with a message while a lengthy step runs; disposing it closes the
    /// window.
    /// </summary>
    public sealed class BusyDialogWrapper : IDisposable
    {
        private Form m_dialog;

        /// <param name="message">The text the window shows.</param>
        /// <param name="topMost">Whether the window stays above all other windows.</param>
        public BusyDialogWrapper(string message, bool topMost)
        {
            m_dialog = new Form();
            m_dialog.FormBorderStyle = FormBorderStyle.FixedDialog;
            m_dialog.ControlBox = false;
            m_dialog.ShowInTaskbar = false;
            m_dialog.StartPosition = FormStartPosition.CenterScreen;
            m_dialog.TopMost = topMost;
            m_dialog.ClientSize = new Size(300, 60);
            Label label = new Label();
            label.Dock = DockStyle.Fill;
            label.TextAlign = ContentAlignment.MiddleCenter;
            label.Text = message;
            m_dialog.Controls.Add(label);
            m_dialog.Show();
            m_dialog.Refresh();
        }

        public void Dispose()
        {
            if (m_dialog != null)
            {
                m_dialog.Close();
                m_dialog.Dispose();
                m_dialog = null;
            }
        }
    }
}
