namespace ElleLix.Visualization.Graphics.CoreTypes
{
    /// <summary>
    /// An affine transform of a graphic (M11, M12, M21, M22 and the offsets).
    /// </summary>
    public class Matrix
    {
        public Matrix(double m11, double m12, double m21, double m22, double offsetX, double offsetY)
        {
            this.M11 = m11;
            this.M12 = m12;
            this.M21 = m21;
            this.M22 = m22;
            this.OffsetX = offsetX;
            this.OffsetY = offsetY;
        }

        public double M11 { get; }

        public double M12 { get; }

        public double M21 { get; }

        public double M22 { get; }

        public double OffsetX { get; }

        public double OffsetY { get; }
    }
}
