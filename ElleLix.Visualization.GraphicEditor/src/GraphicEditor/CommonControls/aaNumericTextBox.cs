using System.Windows.Forms;

namespace ElleLix.Visualization.GraphicEditor.CommonControls
{
    /// <summary>
    /// A text box that takes digits only, and a minus sign while AllowNegativeNumber is set;
    /// editing keys (Backspace, Ctrl+C, Ctrl+V) pass.
    /// </summary>
    public class aaNumericTextBox : TextBox
    {
        public bool AllowNegativeNumber { get; set; }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            if (!char.IsControl(e.KeyChar) && !char.IsDigit(e.KeyChar) && !(AllowNegativeNumber && e.KeyChar == '-'))
                e.Handled = true;
            base.OnKeyPress(e);
        }
    }
}
