namespace ElleLix.Visualization.AttributeManager
{
   using System;
   using System.Globalization;
   using System.Linq;

   /// <summary>
   /// A name may not be a word the scripts and expressions reserve, in any letter case.
   /// </summary>
   public class ReservedWordValidationRule : IValidationRule
   {
      private static readonly string[] ReservedWords = { "and", "else", "false", "if", "me", "MyViewApp", "not", "null", "or", "then", "true" };

      public string Validate(string name)
      {
         return ReservedWords.Contains(name, StringComparer.OrdinalIgnoreCase)
            ? string.Format(CultureInfo.CurrentCulture, AttributeResource.ID_NAME_RESERVED, name)
            : string.Empty;
      }
   }
}
