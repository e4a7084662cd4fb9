/*
 * Parses text typed for a left or X position into an Int32, reusing aaInt32TypeConverter for
 * everything but ConvertFrom, so CanConvertFrom, ConvertTo and CanConvertTo keep the base
 * behavior. Its overflow message names the value with the literal "X" rather than a resource
 * string. Each failure becomes a plain Exception built from a resource template.
 */
using System;
using System.Text;
using System.ComponentModel;
using System.Globalization;
using System.Windows.Forms;
using ElleLix.Visualization.GraphicLibrary;

namespace ElleLix.Visualization.GraphicEditor.PropertyEditors
{
    /// <summary>
    /// aaLeftTypeConverter.
    /// </summary>
    public class aaLeftTypeConverter : aaInt32TypeConverter
    {

        /// <summary>
        /// Converts from the given string to a value type.
        /// </summary>
        /// <param name="context">ITypeDescriptorContext.</param>
        /// <param name="info">CultureInfo.</param>
        /// <param name="value">object.</param>
        /// <returns>object.</returns>
        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo info, object value)
        {
            // Strings are parsed with int.Parse in the current culture: "-150" gives -150, "1e3"
            // fails with FormatException.
            if (value is string)
            {
                // An overflow passes "X", -2000 and 2000 into OverflowError; those bounds appear
                // only in the text, since only input beyond the Int32 range, such as "9999999999",
                // overflows.
                try
                {
                    if (value is string)
                    {
                        return int.Parse(value as string);
                    }
                    else
                    {
                        return (int)value;
                    }
                }
                catch (OverflowException)
                {
                    //Display friendly message to user
                    throw new Exception(string.Format(aaGraphicEditorResource.GetString("TypeConverter.OverflowError"),
                        "X", -2000,
                        2000, Environment.NewLine, context.PropertyDescriptor.DisplayName, Environment.NewLine, value));
                }
                catch (FormatException)
                {
                    //Display friendly message to user
                    throw new Exception(string.Format(aaGraphicEditorResource.GetString("TypeConverter.FormatError"),
                        Environment.NewLine, context.PropertyDescriptor.DisplayName, Environment.NewLine, value));
                }

                catch (Exception e)
                {
                    // Other failures fill OtherError with the input followed by the inner
                    // exception's message.
                    throw new Exception(string.Format(aaGraphicEditorResource.GetString("TypeConverter.OtherError"),
                        value, Environment.NewLine, context.PropertyDescriptor.DisplayName, Environment.NewLine, e.Message));
                }
            }
            else
            {
                // Values that are not strings go to aaInt32TypeConverter.ConvertFrom as they are.
                return base.ConvertFrom(context, info, value);
            }
        }
    }
}
