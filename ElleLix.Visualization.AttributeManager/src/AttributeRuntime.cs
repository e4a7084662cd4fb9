namespace ElleLix.Visualization.AttributeManager
{
   using System;
   using System.Collections.Generic;
   using System.Globalization;
   using System.IO;
   using ElleLix.Visualization.AttributeExtension;
   using ElleLix.Visualization.Services.RuntimeData.RuntimeDataSupport;

   /// <summary>
   /// An attribute as the runtime holds it: its name, type, value and flags, stored in an attribute table.
   /// Its value is the attribute data that subscribers bind to.
   /// </summary>
   public class AttributeRuntime : IAttributeData
   {
      /// <summary>
      /// The subscribers told of each change of the value.
      /// </summary>
      private readonly List<IAttributeDataChange> subscribers = new List<IAttributeDataChange>();

      private string attributeName;

      /// <summary>
      /// Initializes a new instance of the <see cref="AttributeRuntime"/> class: a text attribute with an empty value.
      /// </summary>
      public AttributeRuntime()
      {
         this.AttributeType = DataType.Text;
         this.AttributeValue = new VTS(new DataValue(string.Empty));
      }

      /// <summary>
      /// Initializes a new instance of the <see cref="AttributeRuntime"/> class with a name.
      /// </summary>
      /// <param name="name">The name of the attribute.</param>
      public AttributeRuntime(string name) : this()
      {
         this.attributeName = name;
      }

      /// <summary>
      /// Gets or sets the name of the attribute.
      /// </summary>
      public virtual string AttributeName
      {
         get => this.attributeName;
         set => this.attributeName = value;
      }

      public virtual string Description { get; set; } = string.Empty;

      public virtual bool Retentive { get; set; }

      public virtual bool AttributeReadOnly { get; set; }

      /// <summary>
      /// Gets or sets the data type of the attribute's value.
      /// </summary>
      public DataType AttributeType { get; set; }

      public VTS AttributeValue { get; set; }

      string IAttributeData.Name => this.AttributeName;

      VTS IAttributeData.Value => this.AttributeValue;

      /// <summary>
      /// Sets the value from its text, converted to the attribute's type with the current culture. Text that does not
      /// convert throws when throwOnError is set, and is otherwise kept as it is.
      /// </summary>
      /// <param name="value">The value as text.</param>
      /// <param name="throwOnError">Whether text that does not convert throws.</param>
      public void SetDataValueConfigTime(string value, bool throwOnError)
      {
         object converted;
         try
         {
            converted = ConvertToType(value, this.AttributeType);
         }
         catch (Exception e) when (!throwOnError && (e is FormatException || e is InvalidCastException || e is OverflowException))
         {
            converted = value;
         }

         this.AttributeValue.ValueInternal = new DataValue(converted, this.AttributeType);
      }

      /// <summary>
      /// Sets the value and tells the subscribers; a value equal to the one held changes nothing unless forced.
      /// </summary>
      void IAttributeData.SetValue(VTS value, bool forceSetValue)
      {
         if (!forceSetValue && Equals(this.AttributeValue?.ValueInternal?.ValueAsObject, value?.ValueInternal?.ValueAsObject))
         {
            return;
         }

         this.AttributeValue = value;
         foreach (var subscriber in this.subscribers.ToArray())
         {
            subscriber.OnDataChange(value);
         }
      }

      /// <summary>
      /// Writes the attribute's record: name, type, value as text, description and flags.
      /// </summary>
      public virtual void Save(BinaryWriter binaryWriter, int version)
      {
         binaryWriter.Write(this.AttributeName ?? string.Empty);
         binaryWriter.Write((int)this.AttributeType);
         binaryWriter.Write(this.AttributeValue.ValueInternal?.ValueAsString ?? string.Empty);
         binaryWriter.Write(this.Description ?? string.Empty);
         binaryWriter.Write(this.Retentive);
         binaryWriter.Write(this.AttributeReadOnly);
      }

      /// <summary>
      /// Reads the record <see cref="Save"/> wrote.
      /// </summary>
      public virtual void Load(BinaryReader binaryReader, int version)
      {
         this.AttributeName = binaryReader.ReadString();
         this.AttributeType = (DataType)binaryReader.ReadInt32();
         this.SetDataValueConfigTime(binaryReader.ReadString(), false);
         this.Description = binaryReader.ReadString();
         this.Retentive = binaryReader.ReadBoolean();
         this.AttributeReadOnly = binaryReader.ReadBoolean();
      }

      /// <summary>
      /// Binds a subscriber to this attribute; it is told of each later change of the value.
      /// </summary>
      internal void Subscribe(IAttributeDataChange subscriber)
      {
         subscriber.SetAttributeData(this);
         this.subscribers.Add(subscriber);
      }

      private static object ConvertToType(string value, DataType type)
      {
         switch (type)
         {
            case DataType.Boolean:
               return Convert.ToBoolean(value, CultureInfo.CurrentCulture);
            case DataType.Integer:
               return Convert.ToInt32(value, CultureInfo.CurrentCulture);
            case DataType.Float:
               return Convert.ToSingle(value, CultureInfo.CurrentCulture);
            case DataType.Double:
               return Convert.ToDouble(value, CultureInfo.CurrentCulture);
            case DataType.DateTime:
               return Convert.ToDateTime(value, CultureInfo.CurrentCulture);
            case DataType.ElapsedTime:
               return TimeSpan.Parse(value.Trim().Replace(' ', '.'), CultureInfo.CurrentCulture);
            default:
               return value;
         }
      }
   }
}
