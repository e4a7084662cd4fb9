using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;

namespace ElleLix.Visualization.GraphicEditor.PropertyEditors
{
    /// <summary>
    /// Shows a color in the property grid as its name or its red, green and blue values, and takes
    /// such text back; text that names no color is refused with the editor's message. The grid
    /// offers no list of colors: they are picked in the fill style dialog of aaColorTypeEditor.
    /// </summary>
    public class aaColorTypeConverter : ColorConverter
    {
        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            if (value is string)
            {
                try
                {
                    return base.ConvertFrom(context, culture, value);
                }
                catch (Exception e)
                {
                    throw new Exception(string.Format(aaGraphicEditorResource.GetString("TypeConverter.OtherError"),
                        value, Environment.NewLine, context.PropertyDescriptor.DisplayName, Environment.NewLine, e.Message));
                }
            }
            return base.ConvertFrom(context, culture, value);
        }

        public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
        {
            return false;
        }
    }
}
