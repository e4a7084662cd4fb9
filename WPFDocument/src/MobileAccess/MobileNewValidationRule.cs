/*
 * A validation rule that defers to the static ValidateMethod delegate, which DlgNew also calls.
 * The delegate must be assigned before any validation runs, and its message becomes the error
 * content.
 */
using System.Windows.Controls;
using MobileAccessConfiguration;

namespace WPFDocument.MobileAccess
{
    class MobileNewValidationRule : ValidationRule
    {
        public delegate bool ValidateEventHandler(string value, out string errorMessage);

        public static ValidateEventHandler ValidateMethod;

        public override ValidationResult Validate(object value, System.Globalization.CultureInfo cultureInfo)
        {
            string msg;
            bool result = ValidateMethod(value as string, out msg);
            return new ValidationResult(result, msg);
        }
    }
}
