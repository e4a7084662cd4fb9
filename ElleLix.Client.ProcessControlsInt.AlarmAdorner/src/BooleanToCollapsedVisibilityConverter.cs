/*
 * Converts false to Visibility.Collapsed, so the element takes no layout space. Any other value,
 * including true, null or a non-bool, gives Visible. ConvertBack always returns null.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace ElleLix.Client.ProcessControlsInt.AlarmAdorner
{
    public class BooleanToCollapsedVisibilityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is bool && (bool)value == false)
            {
                return Visibility.Collapsed;
            }

            return Visibility.Visible;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return null;
        }
    }
}
