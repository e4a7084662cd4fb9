using System;
using System.Drawing;

namespace ElleLix.Visualization.GraphicEditor.UIComponents
{
    /// <summary>
    /// The design surface's canvas: the color of its grid (none while empty), the grid's spacing,
    /// and the brush the grid is painted with.
    /// </summary>
    public class aaCanvasSetting : IDisposable
    {
        private Brush m_gridBrush;

        public Color GridColor { get; set; } = Color.Empty;

        public int GridSpacing { get; set; } = 10;

        /// <summary>
        /// The brush of the grid color, made on first use after the color changed; null without a
        /// grid.
        /// </summary>
        public Brush GridBrush
        {
            get
            {
                if (m_gridBrush == null && !GridColor.IsEmpty)
                    m_gridBrush = new SolidBrush(GridColor);
                return m_gridBrush;
            }
        }

        public void ResetGridBrush()
        {
            if (m_gridBrush != null)
                m_gridBrush.Dispose();
            m_gridBrush = null;
        }

        public void Dispose()
        {
            ResetGridBrush();
        }
    }
}
