namespace ElleLix.Visualization.AttributeManager
{
   /// <summary>
   /// Whether an attribute's name and value are valid.
   /// </summary>
   public enum DataValidation
   {
      Valid,
      Invalid,
   }
}
