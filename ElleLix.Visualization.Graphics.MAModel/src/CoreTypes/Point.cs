namespace ElleLix.Visualization.Graphics.CoreTypes
{
    /// <summary>
    /// A point of a graphic.
    /// </summary>
    public struct Point
    {
        public Point(double x, double y)
        {
            this.X = x;
            this.Y = y;
        }

        public double X { get; set; }

        public double Y { get; set; }
    }
}
