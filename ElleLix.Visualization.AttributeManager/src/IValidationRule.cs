namespace ElleLix.Visualization.AttributeManager
{
   /// <summary>
   /// A rule an attribute name must keep.
   /// </summary>
   public interface IValidationRule
   {
      /// <summary>
      /// The error of the name, or an empty string when it keeps the rule.
      /// </summary>
      string Validate(string name);
   }
}
