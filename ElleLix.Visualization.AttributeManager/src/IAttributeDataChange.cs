namespace ElleLix.Visualization.AttributeManager
{
   using ElleLix.Visualization.AttributeExtension;
   using ElleLix.Visualization.Services.RuntimeData.RuntimeDataSupport;

   /// <summary>
   /// A subscriber to an attribute of the attribute manager.
   /// </summary>
   public interface IAttributeDataChange
   {
      /// <summary>
      /// Gets the attribute's name within the application, such as "Security.LoggedIn".
      /// </summary>
      string AttributeNamespace { get; }

      /// <summary>
      /// Takes the attribute's data, when the subscription binds it.
      /// </summary>
      void SetAttributeData(IAttributeData attributeData);

      /// <summary>
      /// Takes a new value of the attribute.
      /// </summary>
      void OnDataChange(VTS newValue);
   }
}
