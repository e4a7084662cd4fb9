using System;
using System.Collections.Generic;
using System.Globalization;

namespace ElleLix.Visualization.GraphicEditor.GPI
{
    /// <summary>
    /// Orders texts that hold numbers by their value, such as the counter times "&lt;1", "2.5"
    /// and "12.3": a leading '&lt;' puts the text just below its number. Texts that are not
    /// numbers come after all numbers, in case-insensitive order.
    /// </summary>
    internal class SemiNumericComparer : IComparer<string>
    {
        public int Compare(string x, string y)
        {
            double xValue;
            double yValue;
            bool xBelow;
            bool yBelow;
            bool xIsNumber = TryParse(x, out xValue, out xBelow);
            bool yIsNumber = TryParse(y, out yValue, out yBelow);

            if (xIsNumber && yIsNumber)
            {
                int result = xValue.CompareTo(yValue);
                if (result == 0)
                {
                    // "<1" comes before "1".
                    result = yBelow.CompareTo(xBelow);
                }
                return result;
            }

            if (xIsNumber)
            {
                return -1;
            }

            if (yIsNumber)
            {
                return 1;
            }

            return string.Compare(x, y, StringComparison.CurrentCultureIgnoreCase);
        }

        private static bool TryParse(string text, out double value, out bool below)
        {
            value = 0;
            below = false;
            if (text == null)
            {
                return false;
            }

            text = text.Trim();
            if (text.StartsWith("<", StringComparison.Ordinal))
            {
                below = true;
                text = text.Substring(1);
            }

            return double.TryParse(text, NumberStyles.Float, CultureInfo.CurrentCulture, out value);
        }
    }
}
