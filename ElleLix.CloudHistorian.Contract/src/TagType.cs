using System.Diagnostics.CodeAnalysis;

namespace ElleLix.CloudHistorian.Contract
{
   /// <summary>
   /// Tag Types
   /// </summary>
   [SuppressMessage("Microsoft.Design", "CA1027:MarkEnumsWithFlags", Justification = "OKed")]
   public enum TagType
   {
      /// <summary>
      /// All
      /// </summary>
      All = 0,

      /// <summary>
      /// Analog Tag
      /// </summary>
      Analog,

      /// <summary>
      /// Discrete Tag
      /// </summary>
      Discrete,

      /// <summary>
      /// String Tag
      /// </summary>
      String,

      /// <summary>
      /// Complex
      /// </summary>
      Complex,

      /// <summary>
      /// Event Tag
      /// </summary>
      Event,

      /// <summary>
      /// Quality Tag
      /// </summary>
      Quality,

      /// <summary>
      /// Blob
      /// </summary>
      Blob,

      /// <summary>
      /// StringFixed
      /// </summary>
      StringFixed,
      
      /// <summary>
      /// Tag Does Not Exist (used while querying)
      /// </summary>
      Nonexistent = 128
   }
}
