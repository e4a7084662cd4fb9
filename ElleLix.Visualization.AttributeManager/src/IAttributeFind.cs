namespace ElleLix.Visualization.AttributeManager
{
   /// <summary>
   /// Finds attributes by name within their groups.
   /// </summary>
   public interface IAttributeFind
   {
      bool ContainsAttribute(string attributeName, string groupName);
   }
}
