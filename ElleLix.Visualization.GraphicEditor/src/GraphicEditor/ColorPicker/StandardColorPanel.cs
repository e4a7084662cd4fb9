using System.Collections.Generic;
using System.Drawing;

namespace ElleLix.Visualization.GraphicEditor.ColorPicker
{
    /// <summary>
    /// The standard colors: 48 fixed swatches, from which a click picks a color.
    /// </summary>
    public class StandardColorPanel : ColorSquarePanel
    {
        private static readonly int[] s_colors =
        {
            0xFF8080, 0xFFFF80, 0x80FF80, 0x00FF80, 0x80FFFF, 0x0080FF, 0xFF80C0, 0xFF80FF,
            0xFF0000, 0xFFFF00, 0x80FF00, 0x00FF40, 0x00FFFF, 0x0080C0, 0x8080C0, 0xFF00FF,
            0x804040, 0xFF8040, 0x00FF00, 0x008080, 0x004080, 0x8080FF, 0x800040, 0xFF0080,
            0x800000, 0xFF8000, 0x008000, 0x008040, 0x0000FF, 0x0000A0, 0x800080, 0x8000FF,
            0x400000, 0x804000, 0x004000, 0x004040, 0x000080, 0x000040, 0x400040, 0x400080,
            0x000000, 0x808000, 0x808040, 0x808080, 0x408080, 0xC0C0C0, 0x400040, 0xFFFFFF
        };

        /// <summary>
        /// Fills the panel with the standard colors; selectable is false for a panel that only
        /// shows them.
        /// </summary>
        public void Initialize(bool selectable)
        {
            List<ColorSquare> squares = new List<ColorSquare>();
            foreach (int rgb in s_colors)
                squares.Add(new ColorSquare(Color.FromArgb(255, Color.FromArgb(rgb))));
            SetSquares(squares, selectable);
        }

        protected override void DrawSquare(Graphics g, ColorSquare square)
        {
            using (SolidBrush brush = new SolidBrush(square.Color))
                g.FillRectangle(brush, square.Bounds);
        }
    }
}
