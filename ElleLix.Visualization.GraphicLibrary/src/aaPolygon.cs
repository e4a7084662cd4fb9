namespace ElleLix.Visualization.GraphicLibrary
{
    using System.Drawing;

    /// <summary>
    /// A closed shape of straight sides through its points.
    /// </summary>
    public class aaPolygon : aaPolyShape
    {
        public aaPolygon(PointF[] points)
            : base(aaGraphicElementType.Polygon, points)
        {
        }
    }
}
