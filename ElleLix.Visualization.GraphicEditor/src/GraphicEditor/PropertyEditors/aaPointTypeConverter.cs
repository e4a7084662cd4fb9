using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;

using ElleLix.Visualization.GraphicLibrary;

using ElleLix.Visualization.GraphicLibrary.Common;

namespace ElleLix.Visualization.GraphicEditor.PropertyEditors
{
    /// <summary>
    /// Converts points to and from the "x, y" text format.
    /// </summary>
    public class aaPointTypeConverter : TypeConverter
    {
        private PropertyDescriptorCollection m_cachedPropertyDescriptors;

        /// <summary>
        /// Releases the cached property descriptors.
        /// </summary>
        ~aaPointTypeConverter()
        {
            if (m_cachedPropertyDescriptors != null)
            {
                m_cachedPropertyDescriptors = null;
            }
        }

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
        /// <param name="culture">CultureInfo.</param>
        /// <param name="value">object.</param>
        /// <returns>object.</returns>
        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture,
                                    object value)
        {
            // Convert a value from a string type.
            if (value is string)
            {
                // Split on every comma, so "10, 20" gives "10" and " 20". The leading space is
                // accepted by int.Parse.
                string[] pointPair = ((string)value).Split(',');

                //Check format "x,y"
                if (pointPair.Length != 2)
                {
                    // Text with no comma or more than one, such as "5" or "1,2,3", lands here; the
                    // message receives the whole entered text.
                    string errorMsg = string.Format(aaGraphicEditorResource.GetString("aaPointTypeConverter.IncorrectFormatMsg"), value);
                    throw new ArgumentException(errorMsg);
                }

                int[] coordinates = new int[2];

                // X is parsed before Y, so the first bad coordinate decides which error is raised.
                for (int i = 0; i < 2; i++)
                {
                    try
                    {
                        // An empty part, as in ",5", raises FormatException. Fractional text such
                        // as "1.5" is rejected because parsing is integer-only.
                        coordinates[i] = int.Parse(pointPair[i]);
                    }
                    catch (OverflowException)
                    {
                        // The tag tells the user which axis overflowed.
                        string tag = "";
                        if (i == 0)
                        {
                            tag = "X";
                        }
                        else
                        {
                            tag = "Y";
                        }
                        //Display friendly message to user
                        throw new Exception(string.Format(aaGraphicEditorResource.GetString("TypeConverter.OverflowError"),
                            tag, -2000, 2000, Environment.NewLine, context.PropertyDescriptor.DisplayName, Environment.NewLine, pointPair[i]));
                    }
                    catch (FormatException)
                    {
                        // Unlike the other branches, the format message shows only the failing
                        // part, not the whole text.
                        throw new Exception(string.Format(aaGraphicEditorResource.GetString("TypeConverter.FormatError"),
                            Environment.NewLine, context.PropertyDescriptor.DisplayName, Environment.NewLine, pointPair[i]));
                    }
                    catch (Exception e)
                    {
                        throw new Exception(string.Format(aaGraphicEditorResource.GetString("TypeConverter.OtherError"),
                            value, Environment.NewLine, context.PropertyDescriptor.DisplayName, Environment.NewLine, e.Message));
                    }
                }

                // The result is a PointF built from the whole numbers just parsed.
                return new PointF(coordinates[0], coordinates[1]);

            }
            else
            {
                return base.ConvertFrom(context, culture, value);
            }
        }

        /// <summary>
        /// Converts the given object to the converter's type
        /// </summary>
        /// <param name="context">ITypeDescriptorContext.</param>
        /// <param name="culture">CultureInfo.</param>
        /// <param name="value">Value to be converted</param>
        /// <param name="destinationType">Type</param>
        /// <returns>object</returns>
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture,
                      object value, Type destinationType)
        {

            // Convert to a string type.
            if (destinationType == typeof(string))
            {
                // The value is cast to PointF, so any other type throws InvalidCastException.
                PointF pt = aaMath.Round((PointF)value);
                // The ", " separator matches the comma split in ConvertFrom. Each coordinate is
                // formatted with the current culture.
                return pt.X + ", " + pt.Y;
            }

            return base.ConvertTo(context, culture, value, destinationType);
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
