namespace ElleLix.Visualization.AttributeManager
{
   using System;
   using System.Collections.Generic;
   using System.Diagnostics.CodeAnalysis;
   using System.IO;
   using ElleLix.Client.CommonCore;
   using ElleLix.Visualization.Services.RuntimeData.RuntimeDataSupport;

   /// <summary>
   /// Represents a group of all custom attributes that are
   /// meant to be defined as part of the runtime attribute files.
   /// </summary>
   public class AttributeGroupRuntime : Disposable
   {
      /// <summary>
      /// Gets or sets the Name of the GROUP
      /// </summary>
      public string Name
      {
         get;
         set;
      }

      /// <summary>
      /// Initializes a new instance of the <see cref="AttributeGroupRuntime"/> class.
      /// </summary>
      internal AttributeGroupRuntime()
      {
         // Attribute names are matched ignoring case.
         this.attributeCollection = new Dictionary<string, AttributeRuntime>(StringComparer.OrdinalIgnoreCase);
      }

      /// <summary>
      /// Gets a collection of attributes indexed by name.
      /// </summary>
      public IReadOnlyDictionary<string, AttributeRuntime> AttributeCollection => attributeCollection;

      /// <summary>
      /// Initializes a new instance of the <see cref="AttributeGroupRuntime"/> class.
      /// </summary>
      /// <param name ="name">Attribute name</param>
      public AttributeGroupRuntime(string name) : this()
      {
         this.Name = name;
      }

      /// <summary>
      /// Disposes the instance.
      /// </summary>
      /// <param name="disposing">Whether this is a deterministic disposal - dispose managed resources.</param>
      protected override void Dispose(bool disposing)
      {
         if (disposing)
         {
            // The serializer is created lazily by Serializer, so it may be null here.
            this.binarySerializer?.Dispose();
            this.binarySerializer = null;

            if (this.attributeCollection != null)
            {
               DisposeHelper.DisposeDictionary(this.attributeCollection);
            }

            this.attributeCollection = null;
         }

         base.Dispose(disposing);
      }

      #region Private Members

      /// <summary>
      /// Gets the helper object that saves and loads a
      /// collection of streams to a symbol file format.
      /// </summary>
      private AttributeGroupSerializer Serializer => this.binarySerializer ?? (this.binarySerializer = new AttributeGroupSerializer());

      /// <summary>
      /// Adds an attribute to the collection
      /// </summary>
      /// <param name="attribute">Attribute to add to this attribute group</param>
      public void AddAttribute(AttributeRuntime attribute)
      {
         // Throws on a null name or on a name already present, ignoring case.
         attributeCollection.Add(attribute.AttributeName, attribute);
      }

      /// <summary>
      /// Saves the attributes table and returns the serialized stream of this group.
      /// </summary>
      /// <param name="version">Version we are to save in, usually the latest.</param>
      /// <returns>
      /// Stream to store
      /// </returns>
      public ViewAppContentResult Save(int version)
      {
         var result = new ViewAppContentResult();

         try
         {
            // The attributes table always occupies stream slot 0, which Load reads back. It must
            // be placed before Serializer.Save so that it is written.
            this.Serializer.GetAttributeStreams()[0] = this.SaveAttributesTable(version);
            // If Serializer.Save throws, the catch resets IsSuccess to false. Errors are returned
            // in the result and never thrown to the caller.
            result.IsSuccess = true;
            result.Stream = this.Serializer.Save(version);
         }
         catch (Exception ex)
         {
            result.ErrorMessage = ex.Message;
            result.IsSuccess = false;
         }

         return result;
      }

      /// <summary>
      /// Create a memory stream to store the attributes table
      /// </summary>
      /// <param name="version">The backwards-compatibility version.</param>
      /// <returns>
      /// Stream to store
      /// </returns>
      private MemoryStream SaveAttributesTable(int version)
      {
         var stream = new MemoryStream();
         // The writer is not disposed, because disposing a BinaryWriter also closes the
         // MemoryStream being returned.
         var writer = new BinaryWriter(stream);

         // Write out the group name
         writer.Write(this.Name);
         // Layout: the length-prefixed group name, then an Int32 count, then each attribute's own
         // record.
         var total = this.attributeCollection.Count;
         writer.Write(total);
         foreach (var entry in this.attributeCollection)
         {
            entry.Value?.Save(writer, version);
         }

         return stream;
      }

      /// <summary>
      /// Loads the stored attributes table from the provided stream
      /// </summary>
      /// <param name="stream">The stream we are to read from</param>
      /// <param name="version">The version we are to load as</param>
      public void Load(Stream stream, int version)
      {
         // A negative version loads nothing and leaves the collection unchanged.
         if (version >= 0)
         {
            this.Serializer.Load(stream);
            var attributesTable = this.Serializer.GetAttributeStreams()[0];
            this.LoadAttributesTable(attributesTable);
         }
      }

      /// <summary>
      /// Load the attribute info from the stream into the attribute collection
      /// </summary>
      /// <param name="stream">The stream to load from</param>
      private void LoadAttributesTable(MemoryStream stream)
      {
         var binaryReader = new BinaryReader(stream);
         // The stored group name is read only to advance the reader; Name is not changed by
         // loading.
         binaryReader.ReadString();
         var total = binaryReader.ReadInt32();
         for (int i = 0; i < total; i++)
         {
            var attribute = new AttributeRuntime();
            // Each attribute is read with version 0, whatever version was passed to Load.
            attribute.Load(binaryReader, 0);
            // Loading merges into the existing collection. On a name clash, ignoring case, the
            // entry already present wins and later ones from the stream are skipped.
            if (!this.attributeCollection.ContainsKey(attribute.AttributeName))
            {
               attributeCollection.Add(attribute.AttributeName, attribute);
            }
         }
      }

      /// <summary>
      /// Remove the specified attribute from the collection
      /// </summary>
      /// <param name="item">The item to remove</param>
      /// <returns>whether or not the specified attribute was removed</returns>
      public bool RemoveItem(AttributeRuntime item)
      {
         // Removal is by name, ignoring case. Any attribute held under that name is removed, not
         // only this exact instance. Returns false if no entry has that name.
         return this.attributeCollection.Remove(item.AttributeName);
      }

      /// <summary>
      /// Determine if the attribute collection contains the specified attribute.
      /// </summary>
      /// <param name="attributeName">The attribute name to search for.</param>
      /// <returns>True if the attribute is found.</returns>
      internal bool ContainsAttribute(string attributeName)
      {
         return this.attributeCollection.ContainsKey(attributeName);
      }

      /// <summary>
      /// Get a specific attribute by name.
      /// </summary>
      /// <param name="attributeName">The name of the attribute to retrieve.</param>
      /// <returns>Either the attribute, or null on failure.</returns>
      internal AttributeRuntime GetAttribute(string attributeName)
      {
         return this.attributeCollection.TryGetValue(attributeName, out var attr) ? attr : null;
      }

      #endregion

      #region Serialization Version needed

      /// <summary>
      /// This is our stored attributes -- this is all of the metadata for any custom
      /// attribute that was defined in the SMC.
      /// </summary>
      private Dictionary<string, AttributeRuntime> attributeCollection;

      /// <summary>
      /// Used to store all of the streams this attribute group caches.
      /// </summary>
      private AttributeGroupSerializer binarySerializer;

      #endregion
   }
}
