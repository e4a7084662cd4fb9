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
    /// aaInt32TypeConverter.
    /// </summary>
    public class aaInt32TypeConverter : TypeConverter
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
            // Strings are accepted as a source in addition to whatever the base converter allows.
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
            // Only strings are parsed; other source types go to the base converter.
            if (value is string)
            {
                // OutofRange and FormatError take a line break, the property's display name,
                // another line break and the entered text. No limits are given in this message.
                try
                {
                    if (value is string)
                    {
                        // Parses as Int32 under the current culture. Surrounding spaces and a sign
                        // are allowed, "12.5" gives FormatException and "2147483648" gives
                        // OverflowException.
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
                    throw new Exception(string.Format(aaGraphicEditorResource.GetString("TypeConverter.OutofRange"),
                        Environment.NewLine, context.PropertyDescriptor.DisplayName, Environment.NewLine, value));
                }
                catch (FormatException)
                {
                    //Display friendly message to user
                    throw new Exception(string.Format(aaGraphicEditorResource.GetString("TypeConverter.FormatError"), 
                        Environment.NewLine, context.PropertyDescriptor.DisplayName, Environment.NewLine, value));
                }
                catch (Exception e)
                {
                    // OtherError takes the entered text first and the caught exception's message
                    // last.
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
        /// <param name="val">An object value.</param>
        /// <param name="destType">Destination type.</param>
        /// <returns>Returns the converted object</returns>
        public override object ConvertTo(ITypeDescriptorContext context,
            CultureInfo culture, object val, Type destType)
        {
            // Only float values take this path; an int value is formatted by the base converter.
            if (destType == typeof(string) && (val is float))
            {
                // A float-backed property shows the value returned by aaMath.Round rather than the
                // raw float.
                return aaMath.Round((float)(val)).ToString();
            }
            else
            {
                return base.ConvertTo(context, culture, val, destType);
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
            // String is always reported as a target for display in the grid.
            if (destinationType == typeof(string))
            {
                return true;
            }
            return base.CanConvertTo(context, destinationType);
        }
    }
}
