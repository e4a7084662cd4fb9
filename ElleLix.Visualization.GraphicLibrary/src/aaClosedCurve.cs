namespace ElleLix.Visualization.GraphicLibrary
{
    using System.Drawing;

    /// <summary>
    /// A closed curve through its points.
    /// </summary>
    public class aaClosedCurve : aaPolyShape
    {
        public aaClosedCurve(PointF[] points)
            : base(aaGraphicElementType.ClosedCurve, points)
        {
        }
    }
}
