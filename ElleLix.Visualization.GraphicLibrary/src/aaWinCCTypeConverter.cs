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
        /// Writes a value with a .NET format string (e.g. "0.00"); the value's own text when
        /// there is no format or the value takes none.
        /// </summary>
        public static string FormatValue(object value, string format)
        {
            if (value == null)
                return string.Empty;
            IFormattable formattable = value as IFormattable;
            if (formattable == null || string.IsNullOrEmpty(format))
                return Convert.ToString(value, CultureInfo.CurrentCulture);
            try
            {
                return formattable.ToString(format, CultureInfo.CurrentCulture);
            }
            catch (FormatException)
            {
                return Convert.ToString(value, CultureInfo.CurrentCulture);
            }
        }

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
