namespace ElleLix.Visualization.Services.RuntimeData.RuntimeDataSupport
{
    using System.Text.RegularExpressions;

    /// <summary>
    /// Checks the reference strings of a graphic: an optional "connection:" and dotted names, each
    /// name letters, digits, _ or $, with an optional [index].
    /// </summary>
    public class ReferenceValidator
    {
        private static readonly Regex ReferencePattern =
            new Regex(@"^([\w$]+:)?[\w$]+(\[\d+\])?(\.[\w$]+(\[\d+\])?)*$", RegexOptions.CultureInvariant);

        private ReferenceValidator()
        {
        }

        public static ReferenceValidator Instance { get; } = new ReferenceValidator();

        public bool IsValid(string reference)
        {
            return !string.IsNullOrEmpty(reference) && ReferencePattern.IsMatch(reference);
        }
    }
}
