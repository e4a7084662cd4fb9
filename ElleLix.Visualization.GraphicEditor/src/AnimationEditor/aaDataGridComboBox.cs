using System.Windows.Forms;

using ElleLix.Visualization.GraphicEditor.UIComponents;
using ElleLix.Visualization.GraphicLibrary;

namespace ElleLix.Visualization.AnimationEditor
{
    /// <summary>
    /// The operator combo box of a truth table cell: it shows an operator by its sign, and Escape
    /// ends the editing (DoneEditingEvent, cancelled).
    /// </summary>
    public class aaDataGridComboBox : ComboBox
    {
        public event TextBoxDoneEditingEventHandler DoneEditingEvent;

        /// <summary>
        /// Selects the sign of the operator.
        /// </summary>
        public aaBreakpointOperator SelectedOperator
        {
            set
            {
                int index = (int)value;
                if (index >= 0 && index < aaTruthTableItem.OpList.Length)
                    Text = aaTruthTableItem.OpList[index];
            }
        }

        public override bool PreProcessMessage(ref Message msg)
        {
            const int WM_KEYDOWN = 0x100;
            if (msg.Msg == WM_KEYDOWN && (Keys)((int)msg.WParam & 0xFFFF) == Keys.Escape && DoneEditingEvent != null)
            {
                DoneEditingEvent(this, new aaTextBoxEditEventArgs(false));
                return true;
            }
            return base.PreProcessMessage(ref msg);
        }
    }
}
