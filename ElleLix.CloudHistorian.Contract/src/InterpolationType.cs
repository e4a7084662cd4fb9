namespace ElleLix.CloudHistorian.Contract
{
   /// <summary>
   /// Interpolation Type
   /// </summary>
   public enum InterpolationType
   {
      /// <summary>
      /// Stair step
      /// </summary>
      StairStep,

      /// <summary>
      /// Linear
      /// </summary>
      Linear,

      /// <summary>
      /// System default
      /// </summary>
      SystemDefault = 254,

      /// <summary>
      /// None
      /// </summary>
      None = 255
   }
}
