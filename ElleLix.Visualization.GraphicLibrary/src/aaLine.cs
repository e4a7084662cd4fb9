namespace ElleLix.Visualization.GraphicLibrary
{
    using System.Drawing;

    /// <summary>
    /// A straight line from its start point to its end point.
    /// </summary>
    public class aaLine : aaPolyShape
    {
        public aaLine(PointF start, PointF end)
            : base(aaGraphicElementType.Line, new[] { start, end })
        {
        }

        public PointF Start
        {
            get { return ControlPoints[0]; }
        }

        public PointF End
        {
            get { return ControlPoints[1]; }
        }
    }
}
