using System.Collections.Generic;
using System.Drawing;

namespace ElleLix.Visualization.GraphicEditor.ColorPicker
{
    /// <summary>
    /// The user's own colors: the swatches of a color list that the dialog adds to and removes
    /// from (the list is the editor's, so its colors last for the session).
    /// </summary>
    public class CustomColorPanel : ColorSquarePanel
    {
        private List<Color> m_colors;

        public void Initialize(List<Color> colors, bool selectable)
        {
            m_colors = colors ?? new List<Color>();
            Refill(selectable);
        }

        public int ColorCount
        {
            get { return m_colors != null ? m_colors.Count : 0; }
        }

        /// <summary>
        /// Adds the color (unless it is there already) and selects it.
        /// </summary>
        public void AddColor(Color color)
        {
            if (!SetSelectedColor(color))
            {
                m_colors.Add(color);
                Refill(true);
                SetSelectedColor(color);
            }
        }

        /// <summary>
        /// Removes the selected color; false when none is selected.
        /// </summary>
        public bool RemoveSelectedColor()
        {
            if (SelectedColorSquare == null)
                return false;
            m_colors.RemoveAt(m_squares.IndexOf(SelectedColorSquare));
            Refill(true);
            return true;
        }

        private void Refill(bool selectable)
        {
            List<ColorSquare> squares = new List<ColorSquare>();
            foreach (Color color in m_colors)
                squares.Add(new ColorSquare(color));
            SetSquares(squares, selectable);
        }

        protected override void DrawSquare(Graphics g, ColorSquare square)
        {
            using (SolidBrush brush = new SolidBrush(square.Color))
                g.FillRectangle(brush, square.Bounds);
        }
    }
}
