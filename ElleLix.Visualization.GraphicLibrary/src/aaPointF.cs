namespace ElleLix.Visualization.GraphicLibrary
{
    using System.Drawing;

    /// <summary>
    /// A point with float coordinates, the library's own counterpart of Drawing.PointF.
    /// </summary>
    public struct aaPointF
    {
        /// <summary>
        /// The x coordinate of the point
        /// </summary>
        public float X;

        /// <summary>
        /// The y coordinate of the point
        /// </summary>
        public float Y;

        public aaPointF(float x, float y)
        {
            this.X = x;
            this.Y = y;
        }

        public static explicit operator PointF(aaPointF p)
        {
            return new PointF(p.X, p.Y);
        }
    }
}
