/*
 * Keeps the shape's points as a private array and derives the element's bounds from them, so the
 * points decide its place and size. The constructor and the ControlPoints setter both recompute
 * the bounds from the points. Resizing maps each point from the old bounds into the new ones
 * before the base class takes the new rectangle. Drawing picks a polygon, a closed curve, a spline
 * or straight segments by the element type. Open types get line ends and no fill, closed types a
 * white fill.
 */
namespace ElleLix.Visualization.GraphicLibrary
{
    using System.Drawing;

    /// <summary>
    /// A shape drawn through a list of points: a line, a polyline, a freehand line or a spline, or
    /// a closed one: a polygon, a freehand polygon or a closed curve. Giving it a new place and size
    /// scales its points into it.
    /// </summary>
    public class aaPolyShape : aaGraphicElement, IControlPointShape
    {
        /// <summary>
        /// Set once in the constructor; it decides whether the shape is open and how DrawPrimitive
        /// draws it.
        /// </summary>
        private readonly aaGraphicElementType m_type;
        /// <summary>
        /// The constructor, the setter and Clone each clone the array, and the getter hands out a
        /// copy, so changing an array from outside never moves the shape.
        /// </summary>
        protected PointF[] m_controlPoints;

        public aaPolyShape(aaGraphicElementType type, PointF[] points)
        {
            m_type = type;
            // The points must not be null or empty, because UpdateBounds reads the first point.
            m_controlPoints = (PointF[])points.Clone();
            m_lineStyleData = new aaLineStyleData(new aaLineStyle(new aaFillStyle(aaColor.Black), 1));
            // Only open shapes take line ends; closed ones get a fill instead.
            m_lineStyleData.HasLineEnds = IsOpenShape;
            if (!IsOpenShape)
                m_fillStyleData = new aaFillStyleData(new aaFillStyle(aaColor.White));
            UpdateBounds();
        }

        public override aaGraphicElementType Type
        {
            get { return m_type; }
        }

        public override bool IsOpenShape
        {
            // Only Freepolygon, Polygon and ClosedCurve count as closed; every other type is open.
            get { return m_type != aaGraphicElementType.Freepolygon && m_type != aaGraphicElementType.Polygon && m_type != aaGraphicElementType.ClosedCurve; }
        }

        public PointF[] ControlPoints
        {
            get { return (PointF[])m_controlPoints.Clone(); }
            set
            {
                // A null array or one with fewer than two points is ignored, and the shape keeps
                // its points.
                if (value == null || value.Length < 2)
                    return;
                m_controlPoints = (PointF[])value.Clone();
                // The bounds are recomputed before the element is marked modified and repainted.
                UpdateBounds();
                MarkModified();
                Invalidate();
            }
        }

        /// <summary>
        /// Moves and scales the points from the old bounds into the new ones.
        /// </summary>
        public override void SetDimension_Internal(float x, float y, float width, float height)
        {
            // The old bounds are read before the base call replaces them, since every point is
            // placed relative to them.
            aaRectangleStruct old = m_boundingRect;
            for (int i = 0; i < m_controlPoints.Length; i++)
            {
                // Example: old X 10 and width 20, a point at X 20 gives px 0.5; new x 100 and
                // width 40 put it at 120. A zero width puts every point on the new left edge.
                float px = old.Width == 0 ? 0 : (m_controlPoints[i].X - old.X) / old.Width;
                float py = old.Height == 0 ? 0 : (m_controlPoints[i].Y - old.Y) / old.Height;
                m_controlPoints[i] = new PointF(x + px * width, y + py * height);
            }
            // Runs after the points have moved, so the loop above still sees the old bounds.
            base.SetDimension_Internal(x, y, width, height);
        }

        public override void DrawPrimitive(Graphics g, Pen pen, Brush fillBrush, Brush textBrush, Font font, aaDrawOptions options)
        {
            // Polygons are drawn by DrawPolygon with the fill brush and return early, so they skip
            // the drawing state saved below.
            if (m_type == aaGraphicElementType.Freepolygon || m_type == aaGraphicElementType.Polygon)
            {
                DrawPolygon(g, m_controlPoints, pen, fillBrush, options);
                return;
            }
            System.Drawing.Drawing2D.GraphicsState state = BeginDrawing(g, options);
            // The fill comes before the outline, so the line is drawn over it.
            if (m_type == aaGraphicElementType.ClosedCurve && fillBrush != null)
                g.FillClosedCurve(fillBrush, m_controlPoints);
            if (pen != null)
            {
                // A closed curve and a spline are drawn curved; every other type is drawn as
                // straight segments.
                if (m_type == aaGraphicElementType.ClosedCurve)
                    g.DrawClosedCurve(pen, m_controlPoints);
                else if (m_type == aaGraphicElementType.PolySpline)
                    g.DrawCurve(pen, m_controlPoints);
                else
                    g.DrawLines(pen, m_controlPoints);
            }
            g.Restore(state);
        }

        public override object Clone()
        {
            aaPolyShape copy = (aaPolyShape)base.Clone();
            // The copy gets its own array, so moving its points leaves this shape unchanged.
            copy.m_controlPoints = (PointF[])m_controlPoints.Clone();
            return copy;
        }

        protected void UpdateBounds()
        {
            // Starts from the first point, so at least one point is needed.
            float left = m_controlPoints[0].X, top = m_controlPoints[0].Y, right = left, bottom = top;
            foreach (PointF point in m_controlPoints)
            {
                left = System.Math.Min(left, point.X);
                top = System.Math.Min(top, point.Y);
                right = System.Math.Max(right, point.X);
                bottom = System.Math.Max(bottom, point.Y);
            }
            // Points on one line give a zero width or height; SetDimension_Internal then places
            // them on the new edge.
            m_baseRect = new aaRectangleStruct(left, top, right - left, bottom - top);
            m_boundingRect = m_baseRect;
        }
    }
}
