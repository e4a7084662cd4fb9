using System.Drawing;

namespace ElleLix.Visualization.GraphicEditor.CommonControls
{
    /// <summary>
    /// The button a drop-down form opens from: where it is on the screen, and whether its
    /// drop-down is open (the button then paints in the form's DroppedStateBackColor).
    /// </summary>
    public interface IDropDownButton
    {
        Rectangle ScreenBounds { get; }

        bool DroppedDown { get; set; }
    }
}
