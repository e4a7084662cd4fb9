using System.Globalization;
using System.Windows.Forms;

namespace ElleLix.Visualization.GraphicEditor.CommonControls
{
    /// <summary>
    /// The editor's numeric up-down box; it checks the number typed in before it is taken.
    /// </summary>
    public class aaNumericUpDown : NumericUpDown
    {
        /// <summary>
        /// The caption of the message that refuses a number.
        /// </summary>
        public string ErrorDialogCaption { get; set; }

        /// <summary>
        /// True when the text is a whole number between the minimum and the maximum; else the user
        /// is told and the box keeps the focus.
        /// </summary>
        public bool ValidateInput()
        {
            int value = 0;
            return ValidateInput(ref value);
        }

        public bool ValidateInput(ref int value)
        {
            int number;
            if (int.TryParse(Text, NumberStyles.Integer, CultureInfo.CurrentCulture, out number) && number >= Minimum && number <= Maximum)
            {
                value = number;
                return true;
            }
            MessageBox.Show(this, string.Format(aaGraphicEditorResource.GetString("NumericUpDown.RangeError"), Minimum, Maximum),
                            ErrorDialogCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
            Focus();
            return false;
        }
    }
}
