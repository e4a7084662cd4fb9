using System.Windows.Forms;

namespace ElleLix.Visualization.GraphicEditor.CommonControls
{
    /// <summary>
    /// The editor's numeric up-down box.
    /// </summary>
    public class aaNumericUpDown : NumericUpDown
    {
    }
}
