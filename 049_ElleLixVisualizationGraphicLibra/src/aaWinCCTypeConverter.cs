namespace ElleLix.Visualization.GraphicLibrary
{
    using System;
    using System.Globalization;

    /// <summary>
    /// Comparing and formatting the .NET values of list items.
    /// </summary>
    public static class aaWinCCTypeConverter
    {
        /// <summary>
        /// True when both values are null, or equal once the second is converted to the first
        /// one's type (so 1 equals 1.0 and "1"); strings compare exactly.
        /// </summary>
        public static bool CompareDotNetValues(object first, object second)
        {
            if (first == null || second == null)
                return first == null && second == null;
            if (first.Equals(second))
                return true;
            try
            {
                object converted = first is Enum
                    ? Enum.Parse(first.GetType(), Convert.ToString(second, CultureInfo.InvariantCulture), true)
                    : Convert.ChangeType(second, first.GetType(), CultureInfo.InvariantCulture);
                return first.Equals(converted);
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
