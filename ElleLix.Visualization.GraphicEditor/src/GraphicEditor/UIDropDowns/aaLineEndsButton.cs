using System.Drawing;
using System.Drawing.Drawing2D;

namespace ElleLix.Visualization.GraphicEditor.UIDropDowns
{
    /// <summary>
    /// The line ends drop-down of the editor: draws a sample line with its start and end caps.
    /// </summary>
    public static class aaLineEndsButton
    {
        /// <summary>
        /// Draws a line across the bounds (at y offset from the top), in the color, with the caps.
        /// </summary>
        public static void DrawLineEnds(Graphics g, Rectangle bounds, Color color, int y, LineCap startCap, LineCap endCap)
        {
            using (Pen pen = new Pen(color, 2))
            {
                pen.StartCap = startCap;
                pen.EndCap = endCap;
                int top = bounds.Top + y;
                g.DrawLine(pen, bounds.Left + 14, top, bounds.Right - 14, top);
            }
        }
    }
}
