namespace ElleLix.Visualization.GraphicLibrary
{
    using System;
    using System.Drawing;

    /// <summary>
    /// The brush an element keeps for one of its styles: made again when the style, a setting
    /// of the style or the area changes, else the same brush.
    /// </summary>
    internal class aaStyleBrush : IDisposable
    {
        private Brush m_brush;
        private aaFillStyle m_style;
        private int m_styleVersion;
        private RectangleF m_rect;

        public Brush Get(aaFillStyle style, RectangleF rect)
        {
            if (style == null)
            {
                Dispose();
                return null;
            }
            if (m_brush == null || style != m_style || style.Version != m_styleVersion || rect != m_rect)
            {
                Dispose();
                m_brush = style.CreateBrush(rect);
                m_style = style;
                m_styleVersion = style.Version;
                m_rect = rect;
            }
            return m_brush;
        }

        public void Dispose()
        {
            if (m_brush != null)
            {
                m_brush.Dispose();
                m_brush = null;
            }
            m_style = null;
        }
    }
}
