/*
 * Displays a wizard option as its Name. Only conversion to string is offered, and any value that
 * is not an aaWizardOption, including null, converts to an empty string.
 */
using System;
using System.ComponentModel;
using System.Globalization;

namespace ElleLix.Visualization.WizardOptions
{
    public class ChoiceTypeConverter : TypeConverter
    {
        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            return (typeof(string) == destinationType);
        }
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (typeof(string) == destinationType)
            {
                aaWizardOption option = value as aaWizardOption;
                if (option != null)
                    return option.Name;
            }
         
            return string.Empty;
        }
    }
}
