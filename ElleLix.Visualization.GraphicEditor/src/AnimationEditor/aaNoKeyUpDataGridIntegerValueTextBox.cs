using System.Windows.Forms;

namespace ElleLix.Visualization.AnimationEditor
{
    /// <summary>
    /// The whole number box of a truth table grid cell: it swallows the Tab key-up, which would otherwise reach
    /// the grid after the focus has already moved on.
    /// </summary>
    public class aaNoKeyUpDataGridIntegerValueTextBox : aaDataGridIntegerValueTextBox
    {
        private const int WM_KEYUP = 0x0101;

        protected override void WndProc(ref Message m)
        {
            if (m.Msg == WM_KEYUP && (Keys)m.WParam.ToInt32() == Keys.Tab)
                return;
            base.WndProc(ref m);
        }
    }
}
