namespace ElleLix.Visualization.AttributeManager
{
   using System;
   using System.Globalization;

   /// <summary>
   /// The messages of attribute values that do not convert.
   /// </summary>
   public static class AttributeValidation
   {
      /// <summary>
      /// The message for a value of the attribute that failed to convert with the exception.
      /// </summary>
      public static string ValidateForFormatException(AttributeConfigTime attribute, Exception exception)
      {
         if (exception is FormatException || exception is InvalidCastException)
         {
            return string.Format(CultureInfo.CurrentCulture, AttributeResource.ID_FORMATMESSAGE, attribute.SimpleAttributeType);
         }

         return exception.Message;
      }
   }
}
