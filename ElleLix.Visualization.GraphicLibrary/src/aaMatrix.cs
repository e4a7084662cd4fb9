namespace ElleLix.Visualization.GraphicLibrary
{
    using System.Drawing;
    using System.Drawing.Drawing2D;

    /// <summary>
    /// A 2-D transform (scale, rotation and offset) of graphic coordinates; new ones are the
    /// identity.
    /// </summary>
    public class aaMatrix : System.IDisposable
    {
        private readonly Matrix m_matrix;

        public aaMatrix()
        {
            m_matrix = new Matrix();
        }

        public aaMatrix(float scaleX, float shearY, float shearX, float scaleY, float offsetX, float offsetY)
        {
            m_matrix = new Matrix(scaleX, shearY, shearX, scaleY, offsetX, offsetY);
        }

        /// <summary>
        /// The six values of the transform: scale x, shear y, shear x, scale y, offset x, offset y.
        /// </summary>
        public float[] Elements
        {
            get { return m_matrix.Elements; }
        }

        /// <summary>
        /// The transform that undoes this one.
        /// </summary>
        /// <summary>
        /// Scales the transformation, before or after what it already does.
        /// </summary>
        public void Scale(float scaleX, float scaleY, MatrixOrder order)
        {
            m_matrix.Scale(scaleX, scaleY, order);
        }

        public void Dispose()
        {
            m_matrix.Dispose();
        }

        public aaMatrix Inverse()
        {
            float[] e = m_matrix.Elements;
            aaMatrix inverse = new aaMatrix(e[0], e[1], e[2], e[3], e[4], e[5]);
            if (inverse.m_matrix.IsInvertible)
                inverse.m_matrix.Invert();
            return inverse;
        }

        /// <summary>
        /// The bounds of the rectangle after the transform.
        /// </summary>
        public RectangleF Transform(RectangleF rect)
        {
            PointF[] corners = { rect.Location, new PointF(rect.Right, rect.Bottom) };
            m_matrix.TransformPoints(corners);
            return RectangleF.FromLTRB(System.Math.Min(corners[0].X, corners[1].X), System.Math.Min(corners[0].Y, corners[1].Y),
                                       System.Math.Max(corners[0].X, corners[1].X), System.Math.Max(corners[0].Y, corners[1].Y));
        }
    }
}
