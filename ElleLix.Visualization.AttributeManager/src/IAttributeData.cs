namespace ElleLix.Visualization.AttributeExtension
{
   using ElleLix.Visualization.Services.RuntimeData.RuntimeDataSupport;

   /// <summary>
   /// An attribute's data as a subscriber sees it: its name and value, and the way to set the value.
   /// </summary>
   public interface IAttributeData
   {
      string Name { get; }

      VTS Value { get; }

      /// <summary>
      /// Sets the value; a value equal to the one held changes nothing unless forced.
      /// </summary>
      void SetValue(VTS value, bool forceSetValue);
   }
}
