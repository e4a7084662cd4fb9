using System.Diagnostics.CodeAnalysis;

namespace ElleLix.CloudHistorian.Contract
{
   /// <summary>
   /// Historical Storage Type
   /// </summary>
   [SuppressMessage("Microsoft.Design", "CA1027:MarkEnumsWithFlags", Justification = "OKed")]
   public enum StorageType
   {
      /// <summary>
      /// Storage is Disabled
      /// </summary>
      Disabled = 0,

      /// <summary>
      /// Cyclic storage type
      /// </summary>
      Cyclic = 1,

      /// <summary>
      /// Delta storage type
      /// </summary>
      Delta = 2,

      /// <summary>
      /// Forced storage type
      /// </summary>
      Forced = 3,

      /// <summary>
      /// All history types
      /// </summary>
      All = 0x100
   }
}
