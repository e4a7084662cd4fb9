namespace ElleLix.Visualization.AttributeManager
{
   using System.Globalization;

   /// <summary>
   /// A name may have at most the given number of characters.
   /// </summary>
   public class MaxNameLengthValidationRule : IValidationRule
   {
      private readonly int maxLength;

      public MaxNameLengthValidationRule(int maxLength)
      {
         this.maxLength = maxLength;
      }

      public string Validate(string name)
      {
         return name != null && name.Length > this.maxLength
            ? string.Format(CultureInfo.CurrentCulture, AttributeResource.ID_NAME_TOO_LONG, this.maxLength)
            : string.Empty;
      }
   }
}
