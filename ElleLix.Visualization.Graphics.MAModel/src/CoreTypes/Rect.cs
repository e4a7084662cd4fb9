namespace ElleLix.Visualization.Graphics.CoreTypes
{
    /// <summary>
    /// A rectangle of a graphic: its top left corner and its size.
    /// </summary>
    public struct Rect
    {
        public Rect(double x, double y, double width, double height)
        {
            this.X = x;
            this.Y = y;
            this.Width = width;
            this.Height = height;
        }

        public double X { get; set; }

        public double Y { get; set; }

        public double Width { get; set; }

        public double Height { get; set; }

        public Point Location
        {
            get { return new Point(this.X, this.Y); }
        }
    }
}
