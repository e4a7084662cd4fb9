using System;
using System.Diagnostics.CodeAnalysis;
using ElleLix.Visualization.Graphics.MAContractsLib;

namespace ElleLix.Visualization.Graphics.ModelProxyLibrary
{
    /// <summary>
    /// The model change item.
    /// </summary>
    [Serializable]
    public class ModelChangeItem
    {
        /// <summary>
        /// The byte values.
        /// </summary>
        [NonSerialized]
        private byte[] bytes;

        /// <summary>
        /// Type: System.String.
        /// The id of model.
        /// </summary>
        private string modelId;

        /// <summary>
        /// Type: ModelChangeType.
        /// The change type: Property or Method.
        /// </summary>
        private ModelChangeType changeType;

        /// <summary>
        /// Type: System.String.
        /// The property or method name.
        /// </summary>
        private string name;

        /// <summary>
        /// Type: System.Object.
        /// The value for property get or new value for property set.
        /// </summary>
        private object value;

        /// <summary>
        /// Initializes a new instance of the <see cref="ModelChangeItem" /> class.
        /// </summary>
        /// <param name="modelId">
        /// Type: System.String.
        /// The id of model.
        /// </param>
        /// <param name="changeType">
        /// Type: ModelChangeType.
        /// The change type: Property or Method.
        /// </param>
        /// <param name="name">
        /// Type: System.String.
        /// The property or method name.
        /// </param>
        /// <param name="value">
        /// Type:System.Object.
        /// The value for property get or new value for property set.
        /// </param>
        public ModelChangeItem(string modelId, ModelChangeType changeType, string name, object value)
        {
            // Values are set through the properties, so ValueBytes stays unset until it is first
            // read.
            this.ModelId = modelId;
            this.ChangeType = changeType;
            this.Name = name;
            this.Value = value;
        }

        /// <summary>
        /// Gets or sets the Model Id.
        /// </summary>
        public string ModelId
        {
            get
            {
                return this.modelId;
            }

            set
            {
                this.modelId = value;
            }
        }

        /// <summary>
        /// Gets or sets the ChangeType.
        /// </summary>
        public ModelChangeType ChangeType
        {
            get
            {
                return this.changeType;
            }

            set
            {
                this.changeType = value;
            }
        }

        /// <summary>
        /// Gets or sets the Name.
        /// </summary>
        public string Name
        {
            get
            {
                return this.name;
            }

            set
            {
                this.name = value;
            }
        }

        /// <summary>
        /// Gets or sets the Value.
        /// </summary>
        public object Value
        {
            get
            {
                return this.value;
            }

            set
            {
                this.value = value;
            }
        }

        /// <summary>
        /// Gets or sets the value bytes.
        /// </summary>
        [SuppressMessage("Microsoft.Performance", "CA1819:PropertiesShouldNotReturnArrays")]
        public byte[] ValueBytes
        {
            get
            {
                // The cache field is not serialized, so a serialized item carries Value itself,
                // which must then be serializable.
                if (this.bytes == null)
                {
                    // The bytes are produced lazily and cached. Setting Value later does not clear
                    // the cache, so the bytes keep the first value. A failed serialization leaves
                    // the cache null, so the next read tries again.
                    this.bytes = this.Value != null ? this.Value.SerializeBytes() : null;
                }

                return this.bytes;
            }

            set
            {
                // The bytes are stored as given. They are deserialized into Value only while Value
                // is still null, so an existing Value is kept even if the bytes differ. A
                // deserialization failure leaves Value null.
                this.bytes = value;
                if (this.Value == null && this.bytes != null)
                {
                    this.Value = this.bytes.DeserializeBytes("ValueBytes");
                }
            }
        }
    }
}
