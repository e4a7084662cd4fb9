using System.Windows.Forms;

namespace ElleLix.Visualization.AnimationEditor
{
    /// <summary>
    /// The text box of an expression field. SuppressIntellisense is set while the field holds plain
    /// text rather than an expression.
    /// </summary>
    public class aaExpressionTextBox : TextBox
    {
        public bool SuppressIntellisense { get; set; }
    }
}
