/*
 * Checks that text parses as an integer within the settable Min and Max bounds. It returns an
 * error message for text that cannot be parsed or a value outside the range.
 */
namespace WPFDocument.Base
{
    using System;
    using System.Globalization;
    using System.Windows.Controls;

    public class NumericValidationRule : ValidationRule
    {
        private int _min;
        private int _max;


        public int Min
        {
            get { return _min; }
            set { _min = value; }
        }


        public int Max
        {
            get { return _max; }
            set { _max = value; }
        }


        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            // An empty string leaves number at 0, so it passes only when 0 lies between Min and
            // Max.
            int number = 0;

            try
            {
                if (((string)value).Length > 0)
                    number = Int32.Parse((String)value);
            }
            catch (Exception e)
            {
                // Parse failures land here, such as "12a" or a value beyond the Int32 range, with
                // the exception's message appended.
                return new ValidationResult(false, "Illegal characters or " + e.Message);
            }

            if ((number < Min) || (number > Max))
            {
                return new ValidationResult(false,
                  "Please enter an age in the range: " + Min + " - " + Max + ".");
            }

            return new ValidationResult(true, null);
        }
    }
}
