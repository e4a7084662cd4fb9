using System;
using System.ComponentModel;
using System.Text;
using System.Globalization;
using System.Windows.Forms;
using ElleLix.Visualization.GraphicLibrary;
using ElleLix.Visualization.GraphicLibrary.Common;

namespace ElleLix.Visualization.GraphicEditor.PropertyEditors
{
    /// <summary>
    /// aaFloatTypeConverter.
    /// </summary>
    public class aaFloatTypeConverter : TypeConverter
    {
        /// <summary>
        /// Returns whether this converter can convert an object of
        /// the given type to the type of this converter.
        /// </summary>
        /// <param name="context">ITypeDescriptorContext.</param>
        /// <param name="t">Type.</param>
        /// <returns>bool.</returns>
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type t)
        {
            // Strings are the only extra source type; everything else defers to the base
            // converter.
            if (t == typeof(string))
            {
                return true;
            }
            return base.CanConvertFrom(context, t);
        }

        /// <summary>
        /// Converts from the given string to a value type.
        /// </summary>
        /// <param name="context">ITypeDescriptorContext.</param>
        /// <param name="info">CultureInfo.</param>
        /// <param name="value">object.</param>
        /// <returns>object.</returns>
        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo info, object value)
        {
            // Non-string values go to the base TypeConverter, which throws NotSupportedException
            // for types it cannot convert.
            if (value is string)
            {
                // OutofRange and FloatFormatError take a line break, the property's display name,
                // another line break and the entered text, in that order.
                try
                {
                    if (value is string)
                    {
                        // Parses with the thread's current culture; the info argument is not used.
                        // On .NET Framework, text beyond float range such as "1e40" throws
                        // OverflowException.
                        return float.Parse(value as string);
                    }
                    else
                    {
                        return (float)value;
                    }
                }
                catch (OverflowException)
                {
                    //Display friendly message to user
                    throw new Exception(string.Format(aaGraphicEditorResource.GetString("TypeConverter.OutofRange"),
                        Environment.NewLine, context.PropertyDescriptor.DisplayName, Environment.NewLine, value));

                }
                catch (FormatException)
                {
                    //Display friendly message to user
                    throw new Exception(string.Format(aaGraphicEditorResource.GetString("TypeConverter.FloatFormatError"),
                        Environment.NewLine, context.PropertyDescriptor.DisplayName, Environment.NewLine, value));
                }
                catch (Exception e)
                {
                    // OtherError takes the entered text first, then line breaks around the display
                    // name, and the caught exception's message last.
                    throw new Exception(string.Format(aaGraphicEditorResource.GetString("TypeConverter.OtherError"),
                        value, Environment.NewLine, context.PropertyDescriptor.DisplayName, Environment.NewLine, e.Message));
                }
            }
            else
            {
                return base.ConvertFrom(context, info, value);
            }
        }

        /// <summary>
        /// Converts the value given to the desired type.
        /// </summary>
        /// <param name="context">ITypeDescriptorContext.</param>
        /// <param name="culture">CultureInfo.</param>
        /// <param name="value">An object value.</param>
        /// <param name="destType">Destination type.</param>
        /// <returns>Returns the converted object</returns>
        public override object ConvertTo(ITypeDescriptorContext context,
            CultureInfo culture, object value, Type destType)
        {
            // Only float values are formatted here, using ToString under the current culture with
            // no rounding.
            if (destType == typeof(string) && (value is float))
            {
                return value.ToString();
            }
            else
            {
                return base.ConvertTo(context, culture, value, destType);
            }
        }

        /// <summary>
        /// Returns whether this object supports properties.
        /// </summary>
        /// <param name="context">ITypeDescriptorContext.</param>
        /// <param name="destinationType">Type.</param>
        /// <returns>bool.</returns>
        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            // String is always reported as a target, even when ConvertTo later defers to the base
            // converter.
            if (destinationType == typeof(string))
            {
                return true;
            }
            return base.CanConvertTo(context, destinationType);
        }
    }
}
