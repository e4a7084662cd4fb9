namespace ElleLix.Visualization.AttributeManager
{
   /// <summary>
   /// The types an attribute can be given in the attribute editor.
   /// </summary>
   public enum SimpleAttributeType
   {
      String,
      Boolean,
      Integer,
      Float,
      Double,
      Time,
      ElapsedTime,
   }
}
