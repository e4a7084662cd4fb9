namespace ElleLix.Visualization.AttributeManager
{
   using System.ComponentModel;
   using System.IO;
   using ElleLix.Diagnostics;

   /// <summary>
   /// An attribute group as it is edited at config time: its attributes know it as their parent, and it passes their
   /// property changes on.
   /// </summary>
   public class AttributeGroupCollection : AttributeGroupRuntime
   {
      /// <summary>
      /// The version the group is published in.
      /// </summary>
      private const int PublishVersion = 0;

      /// <summary>
      /// The extension of a published attribute table.
      /// </summary>
      private const string TableFileExtension = ".bin";

      /// <summary>
      /// Initializes a new instance of the <see cref="AttributeGroupCollection"/> class.
      /// </summary>
      /// <param name="name">The name of the group.</param>
      public AttributeGroupCollection(string name) : base(name)
      {
      }

      /// <summary>
      /// Occurs when a property of the group or of one of its attributes changes.
      /// </summary>
      public event PropertyChangedEventHandler PropertyChanged;

      /// <summary>
      /// Gets or sets a value indicating whether the group's attributes may not be edited.
      /// </summary>
      public bool IsReadOnly { get; set; }

      /// <summary>
      /// Adds an attribute and makes this group its parent.
      /// </summary>
      /// <param name="attribute">The attribute to add.</param>
      public void AddAttribute(AttributeConfigTime attribute)
      {
         attribute.ParentGroup = this;
         base.AddAttribute(attribute);
      }

      /// <summary>
      /// Gets a config time attribute by name.
      /// </summary>
      /// <param name="attributeName">The name of the attribute.</param>
      /// <returns>The attribute, or null.</returns>
      public new AttributeConfigTime GetAttribute(string attributeName)
      {
         return base.GetAttribute(attributeName) as AttributeConfigTime;
      }

      /// <summary>
      /// Files the attribute held under its old name under the name it now has.
      /// </summary>
      /// <param name="oldName">The name the attribute is held under.</param>
      /// <param name="newName">The attribute's new name, which it already has.</param>
      internal void RenameAttribute(string oldName, string newName)
      {
         var attribute = base.GetAttribute(oldName);
         if (attribute != null && this.RemoveItem(new AttributeRuntime(oldName)))
         {
            base.AddAttribute(attribute);
         }
      }

      /// <summary>
      /// Raises <see cref="PropertyChanged"/>.
      /// </summary>
      /// <param name="property">The name of the property that changed.</param>
      internal void OnPropertyChanged(string property)
      {
         this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(property));
      }

      /// <summary>
      /// Writes the group's attribute table to the file named after the group in the location.
      /// </summary>
      /// <param name="location">The folder to publish to.</param>
      public void PublishAttributeGroup(string location)
      {
         var result = this.Save(PublishVersion);
         if (!result.IsSuccess)
         {
            Logger.LogError(() => string.Format("The attribute group '{0}' could not be published: {1}", this.Name, result.ErrorMessage));
            return;
         }

         using (var file = File.Create(Path.Combine(location, this.Name + TableFileExtension)))
         {
            result.Stream.CopyTo(file);
         }
      }
   }
}
