using System;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Data;

namespace ElleLix.Visualization.CommonUI.Themes
{
    /// <summary>
    /// Whether the last value needed.
    /// </summary>
    public class CommaSeparatorValueConverter : IMultiValueConverter
    {
        const char ContentSpliter = ',';
        const char LeftBraceChar = '(';
        const char RightBraceChar = ')';
        #region IMultiValueConverter Members

        /// <summary>
        /// Convert data from data model to view.
        /// </summary>
        /// <param name="values">The value from the user interface element.</param>
        /// <param name="targetType">The target type is not used in this implementation, passed null.</param>
        /// <param name="parameter">The parameter is not used in this implementation.</param>
        /// <param name="culture">The parameter is not used in this implementation.</param>
        /// <returns>
        /// The return type is <see cref="object"/>, consider primary and accent color within a string like "(Blue,Cyan)".
        /// </returns>
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            // values[0] must be the combined string such as "(Blue,Cyan)"; a null, empty or
            // non-string value returns Binding.DoNothing, so the target keeps its current value.
            // At least two values are required, since values[1] is read without a length check.
            string text = values[0] as string;
            if (string.IsNullOrEmpty(text))
            {
                return Binding.DoNothing;
            }

            // Only the exact string "AutoFillComboBox" in values[1] trims the text; any other
            // value passes it through unchanged.
            if (values[1] != null && values[1] is string && (values[1].ToString() == "AutoFillComboBox"))
            {
                // Example: "(Blue,Cyan)" loses everything from the last comma, giving "(Blue",
                // then the leading '(' is trimmed, giving "Blue". The string must contain a comma,
                // because Remove(-1) throws ArgumentOutOfRangeException.
                return text.Remove(text.LastIndexOf(ContentSpliter)).TrimStart(LeftBraceChar);
            }

            return text;
        }

        /// <summary>
        /// Convert data from view to data model.
        /// </summary>
        /// <param name="value">The value to complete the action.</param>
        /// <param name="targetTypes">The parameter is not used.</param>
        /// <param name="parameter">The parameter is not used.</param>
        /// <param name="culture">The parameter is not used.</param>
        /// <returns>
        /// The return type is <see cref="object" />.
        /// </returns>
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            return null;
        }
        #endregion
    }
}
