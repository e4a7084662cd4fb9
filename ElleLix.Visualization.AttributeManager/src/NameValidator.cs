namespace ElleLix.Visualization.AttributeManager
{
   using System.Collections.Generic;

   /// <summary>
   /// Checks an attribute name against rules, in the order they were added.
   /// </summary>
   public class NameValidator
   {
      private readonly List<IValidationRule> rules = new List<IValidationRule>();

      public void AddRule(IValidationRule rule)
      {
         this.rules.Add(rule);
      }

      /// <summary>
      /// The error of the first rule the name breaks, or an empty string.
      /// </summary>
      public string Validate(string name)
      {
         foreach (var rule in this.rules)
         {
            var error = rule.Validate(name);
            if (!string.IsNullOrEmpty(error))
            {
               return error;
            }
         }

         return string.Empty;
      }
   }
}
