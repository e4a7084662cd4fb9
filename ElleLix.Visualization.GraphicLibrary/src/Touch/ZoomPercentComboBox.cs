namespace ElleLix.Visualization.GraphicLibrary.Touch
{
    using System.Windows.Forms;

    /// <summary>
    /// The box a zoom percentage is picked from or typed in.
    /// </summary>
    public class ZoomPercentComboBox : ToolStripComboBox
    {
        public ZoomPercentComboBox()
        {
            AutoSize = false;
            DropDownStyle = ComboBoxStyle.DropDown;
        }
    }
}
