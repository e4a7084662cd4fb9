namespace ElleLix.Visualization.AttributeManager
{
   /// <summary>
   /// Where the attribute extensions find the application's attribute manager, which the host hands in.
   /// </summary>
   public static class AttributeLoader
   {
      /// <summary>
      /// Gets or sets the application's attribute manager; null until the host sets it.
      /// </summary>
      public static AttributeManagerRuntime AttributeManager { get; set; }
   }
}
