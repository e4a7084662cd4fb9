namespace ElleLix.Visualization.AttributeManager
{
   using System.Globalization;

   /// <summary>
   /// No other attribute of the group may have the name, in any letter case.
   /// </summary>
   public class UniquenessValidationRule : IValidationRule
   {
      private readonly AttributeGroupRuntime group;
      private readonly AttributeRuntime attribute;

      public UniquenessValidationRule(AttributeGroupRuntime group, AttributeRuntime attribute)
      {
         this.group = group;
         this.attribute = attribute;
      }

      public string Validate(string name)
      {
         var holder = string.IsNullOrEmpty(name) ? null : this.group.GetAttribute(name);
         return holder != null && holder != this.attribute
            ? string.Format(CultureInfo.CurrentCulture, AttributeResource.ID_NAME_NOT_UNIQUE, name)
            : string.Empty;
      }
   }
}
