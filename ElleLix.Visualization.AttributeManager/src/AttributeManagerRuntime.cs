namespace ElleLix.Visualization.AttributeManager
{
   using System;
   using System.Collections.Generic;

   /// <summary>
   /// The attribute groups of the running application, with their subscribers, and the extensions that serve them.
   /// An attribute is named within the application as "group.attribute", such as "Security.LoggedIn".
   /// </summary>
   public sealed class AttributeManagerRuntime
   {
      private readonly Dictionary<string, AttributeGroupRuntime> attributeGroups = new Dictionary<string, AttributeGroupRuntime>(StringComparer.OrdinalIgnoreCase);

      private readonly Dictionary<string, object> extensions = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);

      /// <summary>
      /// Adds an attribute group; its name is the group part of its attributes' names.
      /// </summary>
      public void AddAttributeGroup(AttributeGroupRuntime attributeGroup)
      {
         this.attributeGroups.Add(attributeGroup.Name, attributeGroup);
      }

      /// <summary>
      /// Registers the instance of an extension under its name.
      /// </summary>
      public void RegisterExtension(string name, object extension)
      {
         this.extensions[name] = extension;
      }

      /// <summary>
      /// The instance of the extension registered under the name, or null.
      /// </summary>
      public object GetExtensionInstance(string name)
      {
         return this.extensions.TryGetValue(name, out var extension) ? extension : null;
      }

      /// <summary>
      /// The attribute named "group.attribute", or null.
      /// </summary>
      public AttributeRuntime GetAttribute(string attributeNamespace)
      {
         var separator = attributeNamespace.LastIndexOf('.');
         if (separator < 0 || !this.attributeGroups.TryGetValue(attributeNamespace.Substring(0, separator), out var attributeGroup))
         {
            return null;
         }

         return attributeGroup.GetAttribute(attributeNamespace.Substring(separator + 1));
      }

      /// <summary>
      /// Binds each subscriber to the attribute it names; a subscriber to an attribute that does not exist stays unbound.
      /// </summary>
      public void Subscribe(IAttributeDataChange[] attributeDataChanges)
      {
         foreach (var attributeDataChange in attributeDataChanges)
         {
            this.GetAttribute(attributeDataChange.AttributeNamespace)?.Subscribe(attributeDataChange);
         }
      }
   }
}
