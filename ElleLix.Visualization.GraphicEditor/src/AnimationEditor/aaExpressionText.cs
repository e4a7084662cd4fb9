using System.Windows.Forms;

using ElleLix.Visualization.GraphicEditor.UIComponents;

namespace ElleLix.Visualization.AnimationEditor
{
    /// <summary>
    /// The text box of an expression field. SuppressIntellisense is set while the field holds plain
    /// text rather than an expression. In a grid cell, Enter ends the editing (DoneEditingEvent,
    /// committed), and so does Escape while ProcessEscKey is set (cancelled); while IgnoreKeyUp
    /// is set the Tab key-up is swallowed, as it belongs to the cell the focus left.
    /// </summary>
    public class aaExpressionText : TextBox
    {
        private const int WM_KEYUP = 0x0101;

        public bool SuppressIntellisense { get; set; }

        public bool ProcessEscKey { get; set; }

        public bool IgnoreKeyUp { get; set; }

        public event TextBoxDoneEditingEventHandler DoneEditingEvent;

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (DoneEditingEvent != null && (keyData == Keys.Enter || (keyData == Keys.Escape && ProcessEscKey)))
            {
                DoneEditingEvent(this, new aaTextBoxEditEventArgs(keyData == Keys.Enter));
                return true;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        protected override void WndProc(ref Message m)
        {
            if (IgnoreKeyUp && m.Msg == WM_KEYUP && (Keys)m.WParam.ToInt32() == Keys.Tab)
                return;
            base.WndProc(ref m);
        }
    }
}
