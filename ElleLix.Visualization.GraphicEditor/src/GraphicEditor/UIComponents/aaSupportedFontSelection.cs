using System;
using System.Drawing;
using System.Windows.Forms;

namespace ElleLix.Visualization.GraphicEditor.UIComponents
{
    /// <summary>
    /// Picks one of the fonts installed on this computer.
    /// </summary>
    public class aaSupportedFontSelection : Form
    {
        private ListBox m_fontList = new ListBox();
        private Button m_btnOK = new Button();
        private Button m_btnCancel = new Button();

        public aaSupportedFontSelection(string currentFontName)
        {
            Text = aaGraphicEditorResource.GetString("FontSelection.Title");
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(260, 300);
            m_fontList.Name = "m_fontList";
            m_fontList.SetBounds(12, 12, 236, 240);
            // One entry for each installed font family, in the order FontFamily.Families gives.
            foreach (FontFamily family in FontFamily.Families)
                m_fontList.Items.Add(family.Name);
            // A name that is not in the list leaves nothing selected.
            m_fontList.SelectedItem = currentFontName;
            // A double click accepts only when an item is selected.
            m_fontList.DoubleClick += (sender, e) => { if (m_fontList.SelectedIndex >= 0) DialogResult = DialogResult.OK; };
            m_btnOK.Name = "m_btnOK";
            m_btnOK.Text = aaGraphicEditorResource.GetString("FontMappingDialog.OK");
            m_btnOK.DialogResult = DialogResult.OK;
            m_btnOK.SetBounds(92, 264, 75, 24);
            m_btnCancel.Name = "m_btnCancel";
            m_btnCancel.Text = aaGraphicEditorResource.GetString("FontMappingDialog.Cancel");
            m_btnCancel.DialogResult = DialogResult.Cancel;
            m_btnCancel.SetBounds(173, 264, 75, 24);
            Controls.AddRange(new Control[] { m_fontList, m_btnOK, m_btnCancel });
            // Enter acts as OK and Escape as Cancel.
            AcceptButton = m_btnOK;
            CancelButton = m_btnCancel;
        }

        /// <summary>
        /// The font picked, or the one given when none is.
        /// </summary>
        public string SelectedFontName
        {
            // Null when nothing is selected, for example when the given name is not installed and
            // nothing was picked.
            get { return (string)m_fontList.SelectedItem; }
        }
    }
}
