using System;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace ElleLix.Visualization.GraphicEditor.UIDropDowns
{
    /// <summary>
    /// A list a property grid editor drops down below its property: a click or Enter takes the item
    /// and closes it, Escape closes it without.
    /// </summary>
    public class aaEditorDropDownList : ListBox
    {
        private IWindowsFormsEditorService m_editorService;

        public aaEditorDropDownList(IWindowsFormsEditorService editorService)
        {
            m_editorService = editorService;
            DrawMode = DrawMode.OwnerDrawFixed;
            ItemHeight = 16;
            BorderStyle = BorderStyle.None;
            IntegralHeight = false;
        }

        /// <summary>
        /// True when the dropped down list was closed by taking an item.
        /// </summary>
        public bool AcceptValue { get; private set; }

        /// <summary>
        /// Shows the list below the property until it is closed.
        /// </summary>
        public void ShowDropDown()
        {
            AcceptValue = false;
            Height = ItemHeight * Items.Count;
            m_editorService.DropDownControl(this);
        }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            Accept();
        }

        protected override bool IsInputKey(Keys keyData)
        {
            return keyData == Keys.Enter || keyData == Keys.Escape || base.IsInputKey(keyData);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (e.KeyCode == Keys.Enter)
                Accept();
            else if (e.KeyCode == Keys.Escape)
                m_editorService.CloseDropDown();
        }

        private void Accept()
        {
            if (SelectedIndex < 0)
                return;
            AcceptValue = true;
            m_editorService.CloseDropDown();
        }
    }
}
