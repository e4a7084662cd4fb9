namespace ElleLix.Visualization.AttributeManager
{
   using System;
   using System.Collections.Generic;

   using ElleLix.Client.CommonCore;
   using ElleLix.Client.RuntimeData;
   using ElleLix.Visualization.Services.RuntimeData.RuntimeDataSupport;

   /// <summary>
   /// Represents a collection of all attribute groups and the attributes
   /// in the groups only for the config time.
   /// </summary>
   public sealed class AttributeManagerConfigTime : Disposable, IAttributeFind
   {
      #region Methods

      /// <summary>
      /// This is the default group that contains the attributes collection for UpdatableAttributeMappings
      /// </summary>
      private const string DefaultGroupName = "DefaultAttributeGroup";

      /// <summary>
      /// Represents the file name that contains the retentive attributes
      /// </summary>
      private const string RetentiveFileName = "RetentiveAttributes.rtv";

      /// <summary>
      /// Holds the attribute groups by name for quick retrieval and iteration.
      /// </summary>
      private Dictionary<string, AttributeGroupCollection> attributeGroups;

      /// <summary>
      /// Initializes a new instance of the <see cref="AttributeManagerConfigTime"/> class.
      /// </summary>
      public AttributeManagerConfigTime() : base()
      {
         // Group names are matched ignoring case, so "Main" and "main" are the same group. Adding
         // a second group whose name differs only in case throws.
         attributeGroups = new Dictionary<string, AttributeGroupCollection>(StringComparer.OrdinalIgnoreCase);
      }

      /// <summary>
      /// Gets a collection of attribute groups indexed by name.
      /// </summary>
      public IReadOnlyDictionary<string, AttributeGroupCollection> AttributeGroups => attributeGroups;

      /// <summary>
      /// Gets a default attribute group.  This is the group for attributes
      /// that are specific to a symbol.
      /// </summary>
      public AttributeGroupCollection DefaultGroup
      {
         // The default group is created the first time this getter is read. Reading it is
         // therefore never free of side effects. After disposal it returns null.
         get
         {
            AttributeGroupCollection attributeGroup = null;

            if (attributeGroups != null)
            {
               // TryGetValue leaves attributeGroup null when the key is absent, which the check
               // below relies on.
               attributeGroups.TryGetValue(DefaultGroupName, out attributeGroup);
               if (attributeGroup == null)
               {
                  attributeGroup = new AttributeGroupCollection(DefaultGroupName);
                  attributeGroups.Add(DefaultGroupName, attributeGroup);
               }
            }

            return attributeGroup;
         }
      }

      /// <summary>
      /// Dispose of the instance.
      /// </summary>
      /// <param name="disposing">true if this is being deterministically disposed.</param>
      protected override void Dispose(bool disposing)
      {
         if (disposing)
         {
            if (attributeGroups != null)
            {
               // Each group is disposed before the dictionary is cleared. Setting the field to
               // null afterwards makes DefaultGroup return null from then on.
               foreach (var entry in attributeGroups)
               {
                  entry.Value.Dispose();
               }

               attributeGroups.Clear();
               attributeGroups = null;
            }
         }

         base.Dispose(disposing);
      }

      /// <summary>
      /// Determine if the attribute exists within the group.
      /// </summary>
      /// <param name="attributeName">The attribute name in question.</param>
      /// <param name="groupName">The group name, or null for the default group.</param>
      /// <returns>True if the named attribute is found within the group.</returns>
      public bool ContainsAttribute(string attributeName, string groupName)
      {
         // A null or empty group name means the default group. That path creates the default group
         // if it does not exist yet.
         if (!string.IsNullOrEmpty(groupName))
         {
            var group = this.FindAttributeGroup(groupName);
            // An unknown named group gives false and is not created, unlike the default group.
            return group != null ? group.ContainsAttribute(attributeName) : false;
         }

         return DefaultGroup.ContainsAttribute(attributeName);
      }

      /// <summary>
      /// Finds the attribute group by name.
      /// </summary>
      /// <param name="name">The name of the attribute group.</param>
      /// <returns>The attribute group found, or null.</returns>
      private AttributeGroupCollection FindAttributeGroup(string name)
      {
         AttributeGroupCollection collection;
         // The lookup ignores case. Callers must not pass null, because TryGetValue throws on a
         // null key.
         AttributeGroups.TryGetValue(name, out collection);

         return collection;
      }

      /// <summary>
      /// Adds an attribute to the collection.
      /// </summary>
      /// <param name="attribute">The config time ready attribute to add.</param>
      /// <param name="attributeGroup">The attribute group the attribute will be added to.  If null, the default group.</param>
      public void AddAttribute(AttributeConfigTime attribute, AttributeGroupCollection attributeGroup = null)
      {
         if (attributeGroup == null)
         {
            DefaultGroup.AddAttribute(attribute);
         }
         else
         {
            attributeGroup.AddAttribute(attribute);
         }

      }

      /// <summary>
      /// Adds an attribute to the collection.
      /// </summary>
      /// <param name="attributeName">The name of the attribute to add.</param>
      /// <param name="attributeGroup">The attribute group the attribute will be added to.  If null, the default group.</param>
      public void AddAttribute(string attributeName, AttributeGroupCollection attributeGroup = null)
      {
         if (attributeGroup == null)
         {
            DefaultGroup.AddAttribute(new AttributeConfigTime
            {
               AttributeName = attributeName
            });
         }
         else
         {
            attributeGroup.AddAttribute(new AttributeConfigTime
            {
               AttributeName = attributeName
            });
         }

      }

      /// <summary>
      /// Adds an attribute group the collection.
      /// </summary>
      /// <param name="attributeGroup">The attribute group to add to the collection</param>
      public void AddAttributeGroup(AttributeGroupCollection attributeGroup)
      {
         // Throws if a group with the same name, ignoring case, is already present. This includes
         // the default group once it has been created.
         attributeGroups.Add(attributeGroup.Name, attributeGroup);
      }

      /// <summary>
      /// Removes a retentive attribute from the collection.
      /// </summary>
      /// <param name="attribute">The retentive attribute to remove.</param>
      /// <param name="attributeGroup">The attribute group the attribute will be removed from.  If null the default group</param>
      public void RemoveAttribute(AttributeConfigTime attribute, AttributeGroupCollection attributeGroup = null)
      {
         if (attributeGroup == null)
         {
            attributeGroup = DefaultGroup;
         }

         // If no group is given, the attribute is removed from the default group only, even if it
         // lives in another group.
         attributeGroup.RemoveItem(attribute);
      }

      /// <summary>
      /// Finds an attribute in the collection.
      /// </summary>
      /// <param name="attributeName">name of the Attribute to find</param>
      /// <returns>Attribute for the corresponding Name</returns>
      public AttributeConfigTime GetAttribute(string attributeName)
      {
         // Only the default group is searched; attributes in other groups are not found here.
         return DefaultGroup.GetAttribute(attributeName);
      }

      /// <summary>
      /// Invokes a call to the default attribute group publish method
      /// </summary>
      /// <param name="location">The location to publish the files to</param>
      public void Publish(string location)
      {
         // Only the default group is published; other groups are left out.
         this.DefaultGroup.PublishAttributeGroup(location);
      }
      #endregion
   }
}
