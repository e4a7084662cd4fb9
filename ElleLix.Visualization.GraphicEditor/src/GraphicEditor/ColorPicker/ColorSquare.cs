using System.Drawing;
using System.Drawing.Drawing2D;

namespace ElleLix.Visualization.GraphicEditor.ColorPicker
{
    /// <summary>
    /// One square of a swatch panel: its place, and the color (or hatch pattern) it shows.
    /// </summary>
    public class ColorSquare
    {
        public ColorSquare(Color color)
        {
            Color = color;
        }

        public ColorSquare(HatchStyle pattern)
        {
            Pattern = pattern;
        }

        public Rectangle Bounds { get; set; }

        public Color Color { get; set; }

        public HatchStyle Pattern { get; set; }
    }
}
