namespace ElleLix.Visualization.AttributeManager
{
   using System;
   using System.Collections.Generic;

   /// <summary>
   /// Disposes what collections hold.
   /// </summary>
   internal static class DisposeHelper
   {
      /// <summary>
      /// Disposes the values that are disposable and empties the dictionary.
      /// </summary>
      public static void DisposeDictionary<TKey, TValue>(IDictionary<TKey, TValue> dictionary)
      {
         foreach (var value in dictionary.Values)
         {
            (value as IDisposable)?.Dispose();
         }

         dictionary.Clear();
      }
   }
}
