/*
 * Accepts group filter text made of a comma-separated list of 1 to 3 digit numbers or ranges, such
 * as "1-3,10". The empty string also passes, and spaces do not.
 */
namespace WPFDocument.Base
{
    using System.Text.RegularExpressions;
    using System.Windows.Controls;

    public class GroupFilterValidationRule : ValidationRule
    {
        public override ValidationResult Validate(object value, System.Globalization.CultureInfo cultureInfo)
        {
            return new ValidationResult(Regex.IsMatch((value as string), "^(((((\\d{1,3})(((-\\d{1,3}){0,1})){0,1})))(,((((\\d{1,3})(((-\\d{1,3}){0,1})){0,1}))))*){0,1}$")
                , "Invalid group range");
        }
    }
}
