namespace ElleLix.Visualization.AttributeManager
{
   using System;
   using ElleLix.Visualization.Services.RuntimeData.RuntimeDataSupport;

   /// <summary>
   /// Conversions between the attribute editor's types and the runtime data types, and attribute names.
   /// </summary>
   public static class AttributeHelper
   {
      /// <summary>
      /// The scope the application's attributes are named in, as in "MyViewApp.Security.LoggedIn".
      /// </summary>
      private const string ApplicationScope = "MyViewApp.";

      public static SimpleAttributeType GetSimpleAttributeType(DataType dataType)
      {
         switch (dataType)
         {
            case DataType.Boolean:
               return SimpleAttributeType.Boolean;
            case DataType.Integer:
               return SimpleAttributeType.Integer;
            case DataType.Float:
               return SimpleAttributeType.Float;
            case DataType.Double:
               return SimpleAttributeType.Double;
            case DataType.DateTime:
               return SimpleAttributeType.Time;
            case DataType.ElapsedTime:
               return SimpleAttributeType.ElapsedTime;
            default:
               return SimpleAttributeType.String;
         }
      }

      public static DataType GetRuntimeDataType(SimpleAttributeType simpleAttributeType)
      {
         switch (simpleAttributeType)
         {
            case SimpleAttributeType.Boolean:
               return DataType.Boolean;
            case SimpleAttributeType.Integer:
               return DataType.Integer;
            case SimpleAttributeType.Float:
               return DataType.Float;
            case SimpleAttributeType.Double:
               return DataType.Double;
            case SimpleAttributeType.Time:
               return DataType.DateTime;
            case SimpleAttributeType.ElapsedTime:
               return DataType.ElapsedTime;
            default:
               return DataType.Text;
         }
      }

      /// <summary>
      /// The attribute's name within the application: "MyViewApp.Security.LoggedIn" gives "Security.LoggedIn",
      /// that is the group and the attribute.
      /// </summary>
      public static string GetNamespace(string attributeName)
      {
         return attributeName.StartsWith(ApplicationScope, StringComparison.OrdinalIgnoreCase)
            ? attributeName.Substring(ApplicationScope.Length)
            : attributeName;
      }
   }
}
