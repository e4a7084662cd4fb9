namespace ElleLix.Visualization.AttributeManager
{
   using System.IO;

   /// <summary>
   /// The outcome of saving content: the stream saved, or the error.
   /// </summary>
   public class ViewAppContentResult
   {
      public bool IsSuccess { get; set; }

      public Stream Stream { get; set; }

      public string ErrorMessage { get; set; }
   }
}
