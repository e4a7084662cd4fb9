/*
 * Rejects a name holding any character other than a letter, digit or underscore, and names the
 * first such character in its message.
 */
namespace ElleLix.Visualization.AttributeManager
{
   using System.Globalization;
   using System.Linq;

   /// <summary>
   /// A name may have letters, digits and underscores only.
   /// </summary>
   public class InvalidCharactersValidationRule : IValidationRule
   {
      public string Validate(string name)
      {
         // A null name is checked as empty and passes; "a-b" yields '-'.
         var invalid = (name ?? string.Empty).FirstOrDefault(c => !char.IsLetterOrDigit(c) && c != '_');
         // FirstOrDefault returns the default char when every character is allowed, which selects
         // the empty result.
         return invalid != default(char)
            ? string.Format(CultureInfo.CurrentCulture, AttributeResource.ID_NAME_INVALID_CHARACTERS, invalid)
            : string.Empty;
      }
   }
}
