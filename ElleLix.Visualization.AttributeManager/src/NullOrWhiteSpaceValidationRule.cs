namespace ElleLix.Visualization.AttributeManager
{
   /// <summary>
   /// A name may not be empty or blank.
   /// </summary>
   public class NullOrWhiteSpaceValidationRule : IValidationRule
   {
      public string Validate(string name)
      {
         return string.IsNullOrWhiteSpace(name) ? AttributeResource.ID_NAME_EMPTY : string.Empty;
      }
   }
}
