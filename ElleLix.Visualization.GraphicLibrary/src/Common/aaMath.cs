/*
 * Rounds values with halves going away from zero instead of to the nearest even number, so 2.5
 * becomes 3 and -2.5 becomes -3.
 */
namespace ElleLix.Visualization.GraphicLibrary.Common
{
    using System;
    using System.Drawing;

    /// <summary>
    /// Rounding used by the graphic library: halves round away from zero.
    /// </summary>
    public static class aaMath
    {
        public static int Round(float value)
        {
            return (int)Math.Round(value, MidpointRounding.AwayFromZero);
        }

        public static int Round(double value)
        {
            return (int)Math.Round(value, MidpointRounding.AwayFromZero);
        }

        public static double Round(double value, int digits)
        {
            return Math.Round(value, digits, MidpointRounding.AwayFromZero);
        }

        public static PointF Round(PointF point)
        {
            // Each coordinate goes through the float overload, so (1.5, -0.5) becomes (2, -1).
            return new PointF(Round(point.X), Round(point.Y));
        }
    }
}
