namespace ElleLix.Client.App.AttributeSDKInternal
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Diagnostics.CodeAnalysis;
    using System.Linq;
    using ElleLix.Client.RuntimeData;
    using ElleLix.Visualization.AttributeManager;
    using Visualization.Services.RuntimeData.RuntimeDataSupport;

    /// <summary>
    /// SystemGroup acts as a base for the attribute classes like SystemAttributes 
    /// This holds group of subscribing attribute items and maintains 
    /// central Subscription manager for sharing common attribute items.
    /// </summary>
    public abstract class SystemGroup
    {
        #region Variables and Constants

        /// <summary>
        /// Holds the mapping between availabe SubscriptionItem
        /// Attribute name is a key and value is instance of subscription item
        /// </summary>
        private readonly Dictionary<string, IAttributeDataChange> subscriptionItems;

        /// <summary>
        /// Reference to AttributeManager service
        /// </summary>
        private AttributeManagerRuntime attributeManager;

        #endregion
        #region Events

        /// <summary>
        /// Notifies data change to external world
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        #endregion
        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="SystemGroup"/> class.
        /// </summary>
        protected SystemGroup()
        {
            // Maintain subscription items in this Dictionary
            subscriptionItems = new Dictionary<string, IAttributeDataChange>();

            // Get the attribute manager reference
            attributeManager = AttributeLoader.AttributeManager;
        }

        #endregion
        #region Protected methods

        /// <summary>
        /// Gets AttributeManager Instance
        /// </summary>
        protected AttributeManagerRuntime AttributeManager
        {
            get { return attributeManager; }
            // Replacing the manager does not resubscribe items already registered, because derived
            // constructors register against the manager captured in the base constructor.
            set { attributeManager = value; }
        }
        /// <summary>
        /// Consolidates Subscription Items.
        /// </summary>
        protected Dictionary<string, IAttributeDataChange> SubscriptionItems
        {
            get { return subscriptionItems; }
        }

        /// <summary>
        /// Consolidates the AttributeDataChange.
        /// </summary>
        protected IAttributeDataChange[] AttributeDataChanges
        {
            // ToArray takes a snapshot, so the subscriber receives a fixed array rather than a
            // live view of the dictionary.
            get { return subscriptionItems.Values.ToArray(); }
        }

        /// <summary>
        /// Method to call the OnPropertyChanged event of INotifyPropertyChanged
        /// </summary>
        /// <param name="name">name parameter</param>
        protected void OnPropertyChanged(string name)
        {
            // Copying the delegate first means a handler removed between the check and the call
            // cannot cause a null invoke.
            var handler = this.PropertyChanged;
            if (handler != null)
            {
                handler.Invoke(this, new PropertyChangedEventArgs(name));
            }
        }
        #endregion

        #region Registration of attributes

        /// <summary>
        /// Add specified attributes to Subscription manager
        /// </summary>
        /// <param name="attributes">attributes</param>
        protected internal void RegisterAttributes(string[] attributes)
        {

            // With no attribute manager nothing is registered, so every later typed read or write
            // on this group throws KeyNotFoundException.
            if (AttributeManager != null)
            {
                // Registering the attributes(system tags or extension name space items)
                foreach (var attributeName in attributes)
                {
                    // Add throws ArgumentException on a name already present, including one
                    // registered by an earlier call.
                    SubscriptionItems.Add(attributeName, new SubscriptionItem(attributeName, this));
                }

                // Subscribes all items in the dictionary, so a second call would also resubscribe
                // the items from earlier calls.
                AttributeManager.Subscribe(AttributeDataChanges);
            }
        }

        #endregion

        #region Reading native datatype attribute values from SubscriptionItem

        /// <summary>
        /// Reads the bool type attribute value.
        /// </summary>
        /// <param name="attributeName">Name of the attribute.</param>
        /// <returns>
        /// attribute bool value
        /// </returns>
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "bool", Justification = "Intentional use.")]
        protected internal bool ReadBoolTypeAttributeValue(string attributeName)
        {
            // The key must be registered and the item bound. If the item is unbound, ReadValue
            // returns null and this line throws NullReferenceException.
            return ((Value)((SubscriptionItem)SubscriptionItems[attributeName]).ReadValue().ValueInternal).ValueAsBool;
        }
        /// <summary>
        /// Writes the bool type attribute.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="attributeName">Name of the attribute.</param>
        protected internal void WriteBoolTypeAttribute(bool value, string attributeName)
        {
            var subscriptionItem = (SubscriptionItem)SubscriptionItems[attributeName];
            // Bool writes have no forceSetValue overload, so they are never forced.
            var newValue = new VTS(new DataValue(value, DataType.Boolean));
            subscriptionItem.WriteValue(newValue);
        }

        /// <summary>
        /// Reads the string datatype attribute value.
        /// </summary>
        /// <param name="attributeName">Name of the attribute.</param>
        /// <returns>
        /// attribute string value
        /// </returns>
        protected internal string ReadStringTypeAttributeValue(string attributeName)
        {
            return ((Value)((SubscriptionItem)SubscriptionItems[attributeName]).ReadValue().ValueInternal).ValueAsString;
        }
        /// <summary>
        /// Writes the string type attribute.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="attributeName">Name of the attribute.</param>
        /// <param name="forceSetValue">Flag to force setting value (used only for setting DateTime values as safety timestamps)</param>
        protected internal void WriteStringTypeAttribute(string value, string attributeName, bool forceSetValue = false)
        { // added forceSetValue member - used only for writing DateTime to position in log. Only used internally.
            var subscriptionItem = (SubscriptionItem)SubscriptionItems[attributeName];
            // Stored with DataType.Text; a null string is passed through unchanged.
            var newValue = new VTS(new DataValue(value, DataType.Text));
            subscriptionItem.WriteValue(newValue, forceSetValue);
        }

        /// <summary>
        /// Reads the int type attribute value.
        /// </summary>
        /// <param name="attributeName">Name of the attribute.</param>
        /// <returns>attribute int value, or 0 if value is not assigned</returns>
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "int", Justification = "Intentional use.")]
        protected internal int ReadIntOrDefaultValue(string attributeName)
        {
            var subscriptionItem = (SubscriptionItem)SubscriptionItems[attributeName];
            // The null-conditional covers both an unbound item and a missing value. ReadValue is
            // called again below, so the value may be re-read between the check and the use.
            if (subscriptionItem.ReadValue()?.ValueInternal != null)
            {
                return ((Value)subscriptionItem.ReadValue().ValueInternal).ValueAsInt32;
            }
            else
            {
                // 0 is the default for "no value yet", so callers cannot tell it apart from a real
                // 0.
                return 0;
            }
        }

        /// <summary>
        /// Reads the int type attribute value.
        /// </summary>
        /// <param name="attributeName">Name of the attribute.</param>
        /// <returns>attribute int value</returns>
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "int", Justification = "Intentional use.")]
        protected internal int ReadIntTypeAttributeValue(string attributeName)
        {
            // There is no fallback here; use ReadIntOrDefaultValue when the value may not be
            // present yet.
            return ((Value)((SubscriptionItem)SubscriptionItems[attributeName]).ReadValue().ValueInternal).ValueAsInt32;
        }
        /// <summary>
        /// Writes the int type attribute.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="attributeName">Name of the attribute.</param>
        protected internal void WriteIntTypeAttribute(int value, string attributeName, bool forceSetValue = false)
        { // added forceSetValue member - used only for writing DateTime to position in log. Only used internally.
            var subscriptionItem = (SubscriptionItem)SubscriptionItems[attributeName];
            var newValue = new VTS(new DataValue(value, DataType.Integer));
            subscriptionItem.WriteValue(newValue, forceSetValue);
        }

        /// <summary>
        /// Reads the local date time type attribute value.
        /// </summary>
        /// <param name="attributeName">Name of the attribute.</param>
        /// <returns>attribute datetime value</returns>
        protected internal DateTime ReadLocalDateTimeTypeAttributeValue(string attributeName)
        {
            // This pairs with WriteUniversalDateTimeTypeAttribute. At UTC+2, writing 10:00 local
            // stores 08:00 UTC, and reading it back gives 10:00.
            return ((Value)((SubscriptionItem)SubscriptionItems[attributeName]).ReadValue().ValueInternal).ValueAsDateTime.ToLocalTime();
        }

        /// <summary>
        /// Converts the local date time to UTC time and writes into it.
        /// </summary>
        /// <param name="value">The local date time.</param>
        /// <param name="attributeName">Name of the attribute.</param>
        protected internal void WriteUniversalDateTimeTypeAttribute(DateTime value, string attributeName)
        {
            var subscriptionItem = (SubscriptionItem)SubscriptionItems[attributeName];
            // ToUniversalTime treats a Kind of Unspecified as local time and leaves a Utc value
            // unchanged.
            var newValue = new VTS(new DataValue(value.ToUniversalTime(), DataType.DateTime));
            subscriptionItem.WriteValue(newValue);
        }

        /// <summary>
        /// Reads the date time type attribute value.
        /// </summary>
        /// <param name="attributeName">Name of the attribute.</param>
        /// <returns>attribute datetime value</returns>
        protected internal DateTime ReadDateTimeTypeAttributeValue(string attributeName)
        {
            // No time zone conversion: the value comes back with whatever Kind it was stored with.
            return ((Value)((SubscriptionItem)SubscriptionItems[attributeName]).ReadValue().ValueInternal).ValueAsDateTime;
        }

        /// <summary>
        /// Writes the date time type attribute.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="attributeName">Name of the attribute.</param>
        protected internal void WriteDateTimeTypeAttribute(DateTime value, string attributeName)
        {
            var subscriptionItem = (SubscriptionItem)SubscriptionItems[attributeName];
            // Stored as given, unlike WriteUniversalDateTimeTypeAttribute, so readers must know
            // which convention the attribute uses.
            var newValue = new VTS(new DataValue(value, DataType.DateTime));
            subscriptionItem.WriteValue(newValue);
        }

        /// <summary>
        /// Reads the double type attribute value.
        /// </summary>
        /// <param name="attributeName">Name of the attribute.</param>
        /// <returns>attribute double value</returns>
        protected internal double ReadDoubleTypeAttributeValue(string attributeName)
        {
            return ((Value)((SubscriptionItem)SubscriptionItems[attributeName]).ReadValue().ValueInternal).ValueAsDouble;
        }
        #endregion

        /// <summary>
        /// Call the property changed.
        /// </summary>
        /// <param name="name">The attribute name.</param>
        public void CallPropertyChanged(string name)
        {
            // This method is public because an event can only be raised inside its declaring
            // class; SubscriptionItem raises PropertyChanged through it.
            this.OnPropertyChanged(name);
        }
    }
}
