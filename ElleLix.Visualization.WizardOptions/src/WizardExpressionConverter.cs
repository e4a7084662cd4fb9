/*
 * Lets a property grid accept typed text as a wizard expression. Strings are passed through
 * unchanged and are not parsed, provided a context with a target instance is present.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;

namespace ElleLix.Visualization.WizardOptions
{
    public class WizardExpressionConverter : TypeConverter
    {
        public override bool CanConvertFrom(ITypeDescriptorContext context,
                                            Type systemType)
        {
            if (systemType == typeof(string))
                return true;

            return base.CanConvertFrom(context, systemType);
        }

        [ExcludeFromCodeCoverage]
        public override object ConvertFrom(ITypeDescriptorContext context,
                                           CultureInfo info,
                                           object value)
        {
            // Without a context, nothing is converted and null is returned.
            if (context == null)
                return null;

            if (value is string)
            {
                try
                {
                    string expressionString = Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture);
                    // A string whose context has a non-null Instance is returned as is. If there
                    // is no instance, the call falls through to the base converter.
                    if ((expressionString != null) && (context.Instance != null))
                        return value;
                }
                catch (Exception ex)
                {
                    // Any exception raised while converting is rethrown as an ArgumentException
                    // that names the value and the property's display name and carries the
                    // original message.
                    throw new ArgumentException(String.Format(System.Globalization.CultureInfo.CurrentUICulture,
                                                              "{0} is invalid.  {1}Parameter name: {2}.  {3}{4}",
                                                              value, Environment.NewLine,
                                                              context.PropertyDescriptor.DisplayName,
                                                              Environment.NewLine, ex.Message));
                }
            }
            return base.ConvertFrom(context, info, value);
        }
    }
}
