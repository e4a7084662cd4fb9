using System;
using System.Windows.Forms;

namespace ElleLix.Visualization.GraphicEditor.UIComponents
{
    /// <summary>
    /// aaDataGridLinePatternComboBox. 
    /// Inherits aaLinePatternComboBox and implements its own PreProcessMessage to 
    /// end editing when the Escape key is pressed.
    /// </summary>
    public class aaDataGridLinePatternComboBox : aaLinePatternComboBox
    {
        /// <summary>
        /// Type of event - to show when done editing is pressed - called from derived classes
        /// </summary>
        public event TextBoxDoneEditingEventHandler DoneEditingEvent;

        /// <summary>
        /// Overridden PreprocessMessage 
        /// </summary>
        /// <param name="msg">msg to preprocess</param>
        /// <returns>handled or not</returns>
        public override bool PreProcessMessage(ref Message msg)
        {
            const int WM_KEYDOWN = 0x100;

            IntPtr wParam = msg.WParam;

            if (msg.Msg == WM_KEYDOWN)
            {
                // The key code is taken from the low 16 bits of wParam, and any higher bits are
                // dropped before it is compared with Keys values.
                Keys lKeyData = (Keys)((int)wParam & 0xFFFF);

                if (lKeyData == Keys.Escape)
                {
                    // Escape is consumed only when a handler is attached. Otherwise it goes to the
                    // base combo box as usual.
                    if (null != DoneEditingEvent)
                    {
                        // false means the edit is cancelled, not accepted.
                        DoneEditingEvent(this, new aaTextBoxEditEventArgs(false));
                        return true;
                    }
                }
            }

            return base.PreProcessMessage(ref msg);
        }
    }
}
