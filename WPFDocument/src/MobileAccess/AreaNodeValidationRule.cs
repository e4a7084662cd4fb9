/*
 * Checks an area name: it must be non-empty and must not repeat the name of another child of the
 * selected area's parent.
 */
using System;
using System.Linq;
using System.Windows.Controls;

namespace WPFDocument.MobileAccess
{
    using MobileAccessConfiguration;

    class AreaNodeValidationRule : ValidationRule
    {
        public delegate bool ValidateEventHandler(string value, out string errorMessage);

        /// <summary>
        /// These are static, so every instance of the rule reads the same selection. Both must be
        /// set for the duplicate check to run; otherwise any non-empty name passes.
        /// </summary>
        public static AreaNode SelectedArea { get; set; }
        public static AreaNode SelectedAreaParent { get; set; }

        public override ValidationResult Validate(object value, System.Globalization.CultureInfo cultureInfo)
        {
            var valResult = new ValidationResult(true, "");
            var text = value as string;

            if (text == null || text.Length == 0)
            {
                valResult = new ValidationResult(false, "Area name cannot be empty");
                return valResult;
            }

            if (SelectedArea == null || SelectedAreaParent == null)
                return valResult;
                

            // Keeping the selected area's current name is allowed. Otherwise the comparison is
            // ordinal and case-sensitive, so with siblings North and South, "South" fails but
            // "south" passes.
            if (text == SelectedArea.Name)
                return valResult;

            var sameName = from a in SelectedAreaParent.Children where a.Name == text select a;
            if (sameName.Count() != 0)
                valResult = new ValidationResult(false, "There is already an Area with this name, please specify a different name");
            return valResult;

        }
    }
}
