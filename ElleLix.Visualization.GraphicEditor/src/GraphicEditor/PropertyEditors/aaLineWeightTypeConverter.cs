/*
 * Converts text typed for a line weight into an Int32; only ConvertFrom is overridden, so string
 * support and rounded float display come from aaInt32TypeConverter. Parse failures become plain
 * Exceptions whose resource-based text quotes the property's display name and the input.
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
    /// aaLineWeightTypeConverter.
    /// </summary>
    public class aaLineWeightTypeConverter : aaInt32TypeConverter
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
            // Only strings are parsed: "3" gives 3, while "2.5" throws FormatException.
            if (value is string)
            {
                // Parsing uses int.Parse in the current culture, so surrounding whitespace and a
                // sign are accepted.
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
                    // Passes the LineWeight resource name with 0 and 255 as message arguments; the
                    // parse does not check them, so "-4" or "300" are returned as parsed and only
                    // values beyond Int32 reach this catch.
                    throw new Exception(string.Format(aaGraphicEditorResource.GetString("TypeConverter.OverflowError"),
                        aaGraphicEditorResource.GetString("Exception.LineWeight"), 0, 255, Environment.NewLine, context.PropertyDescriptor.DisplayName, Environment.NewLine, value));
                }
                catch (FormatException)
                {
                    // A malformed number fills FormatError with the display name and the input.
                    throw new Exception(string.Format(aaGraphicEditorResource.GetString("TypeConverter.FormatError"),
                        Environment.NewLine, context.PropertyDescriptor.DisplayName, Environment.NewLine, value));
                }
                catch (Exception e)
                {
                    // Any remaining failure fills OtherError, input first and inner message last.
                    throw new Exception(string.Format(aaGraphicEditorResource.GetString("TypeConverter.OtherError"),
                        value, Environment.NewLine, context.PropertyDescriptor.DisplayName, Environment.NewLine, e.Message));
                }


            }
            else
            {
                // Non-string values pass through to aaInt32TypeConverter.ConvertFrom.
                return base.ConvertFrom(context, info, value);
            }
        }
    }
}
