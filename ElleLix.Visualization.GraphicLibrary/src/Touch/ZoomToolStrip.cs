namespace ElleLix.Visualization.GraphicLibrary.Touch
{
    using System.Windows.Forms;

    /// <summary>
    /// The tool strip of the zoom buttons, sized for touch: its buttons do not take the focus
    /// from the graphic.
    /// </summary>
    public class ZoomToolStrip : ToolStrip
    {
        public ZoomToolStrip()
        {
            TabStop = false;
            CanOverflow = false;
        }
    }
}
