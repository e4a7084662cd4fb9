/*
 * A rectangle element whose fill, unfilled style and percent fill live in a fill style data object
 * that its properties read and write directly. Most setters repaint the element; FillOrientation
 * does not. Draw paints three layers: the unfilled style over the whole rectangle when only part
 * of it is filled, then the fill over the filled part, then the outline.
 */
namespace ElleLix.Visualization.GraphicLibrary
{
    using System.Drawing;

    /// <summary>
    /// A rectangle element with a fill and a line. The property grid shows its fill and unfilled
    /// styles as the element's FillColor and UnfilledColor.
    /// </summary>
    public class aaRectangle : aaGraphicElement
    {
        public aaRectangle(float x, float y, float width, float height)
        {
            // The base and bounding rectangles start equal.
            m_baseRect = new aaRectangleStruct(new System.Drawing.RectangleF(x, y, width, height));
            m_boundingRect = m_baseRect;
            // New rectangles start with a white fill and a black line of width 1.
            m_fillStyleData = new aaFillStyleData(new aaFillStyle(aaColor.White));
            m_lineStyleData = new aaLineStyleData(new aaLineStyle(new aaFillStyle(aaColor.Black), 1));
        }

        public override aaGraphicElementType Type
        {
            get { return aaGraphicElementType.Rectangle; }
        }

        /// <summary>
        /// Hidden from the property grid, so the grid does not list this style property itself.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public aaFillStyle FillStyle
        {
            get { return m_fillStyleData.FillStyle; }
            set { m_fillStyleData.FillStyle = value; Invalidate(); }
        }

        [System.ComponentModel.Browsable(false)]
        public aaFillStyle UnfilledStyle
        {
            get { return m_fillStyleData.UnfilledStyle; }
            set { m_fillStyleData.UnfilledStyle = value; Invalidate(); }
        }

        public aaFillOrientation FillOrientation
        {
            get { return m_fillStyleData.FillOrientation; }
            // Unlike the other setters, this one does not repaint the element.
            set { m_fillStyleData.FillOrientation = value; }
        }

        public aaFillBehavior FillBehavior
        {
            get { return m_fillStyleData.FillBehavior; }
            set { m_fillStyleData.FillBehavior = value; Invalidate(); }
        }

        public aaHorizontalDirection HorizontalDirection
        {
            get { return m_fillStyleData.HorizontalDirection; }
            set { m_fillStyleData.HorizontalDirection = value; Invalidate(); }
        }

        public aaVerticalDirection VerticalDirection
        {
            get { return m_fillStyleData.VerticalDirection; }
            set { m_fillStyleData.VerticalDirection = value; Invalidate(); }
        }

        public int HorizontalPercentFill
        {
            get { return m_fillStyleData.HorizontalPercentFill; }
            set { m_fillStyleData.HorizontalPercentFill = value; Invalidate(); }
        }

        public int VerticalPercentFill
        {
            get { return m_fillStyleData.VerticalPercentFill; }
            set { m_fillStyleData.VerticalPercentFill = value; Invalidate(); }
        }

        /// <summary>
        /// Paints the rectangle: the unfilled style where a percent fill leaves it unfilled, the
        /// fill style over the filled part, and the line around it.
        /// </summary>
        public void Draw(Graphics g)
        {
            // The bounding rectangle is used for both the fills and the outline.
            RectangleF rect = m_boundingRect;
            RectangleF filled = m_fillStyleData.GetFilledRect(rect);
            // When the filled part is the whole rectangle, the unfilled style is skipped because
            // the fill covers it all.
            if (filled != rect)
            {
                Brush unfill = UnfillBrush;
                if (unfill != null)
                    g.FillRectangle(unfill, rect);
            }
            Brush fill = FillBrush;
            // An empty filled part, such as a fill of zero percent, paints no fill.
            if (fill != null && filled.Width > 0 && filled.Height > 0)
                g.FillRectangle(fill, filled);
            Pen pen = LinePen;
            // The outline is drawn last, so it lies over both fills.
            if (pen != null)
                g.DrawRectangle(pen, rect.X, rect.Y, rect.Width, rect.Height);
        }
    }
}
