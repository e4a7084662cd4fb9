using System;

namespace JaldeMex.Common.Util
{
    /// <summary>
    /// Compares layout values that may differ by rounding.
    /// </summary>
    public static class DoubleExtensions
    {
        // The gap between 1.0 and the next double.
        private const double MachineEpsilon = 2.2204460492503131e-016;

        /// <summary>
        /// Whether the two values are equal up to a small error that grows with their size.
        /// </summary>
        public static bool IsCloseTo(this double value, double other)
        {
            if (value == other)
            {
                return true;
            }

            double tolerance = (Math.Abs(value) + Math.Abs(other) + 10.0) * MachineEpsilon;
            double difference = value - other;
            return -tolerance < difference && difference < tolerance;
        }
    }
}
