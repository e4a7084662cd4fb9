using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Media;

namespace ElleLix.Visualization.CommonUI.Themes
{
    /// <summary>
    /// Convert <see cref="Brush" /> RBG color to a <see cref="Brush" />.
    /// </summary>
    public class BrushRevertConverter : IValueConverter
    {
        /// <summary>
        /// The value used when a color is high lightness.
        /// </summary>
        private Brush highValue = Brushes.White;

        /// <summary>
        /// The value used when a color is low lightness.
        /// </summary>
        private Brush lowValue = Brushes.Black;

        #region IValueConverter Members

        /// <summary>
        /// Convert data from data model to view. A little bit different, parameter input from Xaml is bool not object.
        /// Use auto ML design, or ML is not defined.
        /// </summary>
        /// <param name="value">The value to complete the action.</param>
        /// <param name="targetType">The target type is not used in this implementation, passed null.</param>
        /// <param name="parameter">The parameter is not used in this implementation.</param>
        /// <param name="culture">The parameter is not used in this implementation.</param>
        /// <returns>
        /// The return type is <see cref="object"/>, consider use high value parameter which can define in the XAML.
        /// </returns>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // true means the input is dark, which selects White; false selects Black; null means
            // no decision.
            bool? isDark = null;

            SolidColorBrush brush = value as SolidColorBrush;
            if (brush != null)
            {
                Color color = brush.Color;
                // This is weighted luma on 0-255, and alpha is ignored. Example: red (255,0,0)
                // gives 76.5, below 123, so White; gray (128,128,128) gives 128, so Black.
                double lightness = (0.3 * color.R) + (0.59 * color.G) + (0.11 * color.B);

                // set a judge boolean.
                isDark = lightness < 123;
            }

            // if the value is a bool, will use the value directly.
            if (!isDark.HasValue && value is bool)
            {
                // A bool is used directly: true gives White and false gives Black. Non-solid
                // brushes, such as gradients, and other types fall through to DoNothing.
                isDark = (bool)value;
            }

            if (!isDark.HasValue)
            {
                return Binding.DoNothing;
            }

            if (!isDark.Value)
            {
                return this.lowValue;
            }
            else
            {
                return this.highValue;
            }
        }

        /// <summary>
        /// Convert data from view to data model. Will always do nothing.
        /// </summary>
        /// <param name="value">The value from the user interface element.</param>
        /// <param name="targetType">The target type is not used in this implementation, passed null.</param>
        /// <param name="parameter">The parameter is not used in this implementation.</param>
        /// <param name="culture">The parameter is not used in this implementation.</param>
        /// <returns>
        /// returns <see cref="Binding.DoNothing" />.
        /// </returns>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return Binding.DoNothing;
        }
        #endregion
    }
}
