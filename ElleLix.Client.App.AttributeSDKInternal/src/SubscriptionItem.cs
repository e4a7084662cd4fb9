namespace ElleLix.Client.App.AttributeSDKInternal
{
    using System;
    using ElleLix.Client.RuntimeData;
    using Visualization.AttributeExtension;
    using Visualization.AttributeManager;
    using Visualization.Services.RuntimeData.RuntimeDataSupport;

    /// <summary>
    /// Subscription Item class that holds Attribute and routes to native datatype values
    /// </summary>
    internal class SubscriptionItem : IAttributeDataChange
    {
        #region Variables

        /// <summary>
        /// The system tag/attribute name
        /// </summary>
        private readonly string attributeName;

        /// <summary>
        /// Parent that holds the structure of subscribed attributes
        /// </summary>
        private readonly SystemGroup parent;

        /// <summary>
        /// Holds the attribute value
        /// </summary>
        private VTS value;

        #endregion

        /// <summary>
        /// Attribute interface for accessing native datatype values
        /// </summary>
        private IAttributeData attribute;

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="SubscriptionItem" /> class.
        /// </summary>
        /// <param name="attributeName">The attribute name.</param>
        /// <param name="parent">The parent.</param>
        internal SubscriptionItem(string attributeName, SystemGroup parent)
        {
            // attributeName holds the full attribute name as registered, which is also the dictionary
            // key in SystemGroup.
            this.attributeName = attributeName;
            this.parent = parent;
        }
        #endregion

        #region Handling NameSpace

        /// <summary>
        /// Gets the name of the name space.
        /// </summary>
        /// <value>
        /// The name of the name space.
        /// </value>
        public string AttributeNamespace
        {
            // Derived from the full name on every access rather than stored.
            get { return AttributeHelper.GetNamespace(attributeName); }
        }

        #endregion
        #region Data Change Notification And Setting Value
        /// <summary>
        /// Called when [data change].
        /// </summary>
        /// <param name="newValue">The new value.</param>
        public void OnDataChange(VTS newValue)
        {
            // Update the Value of the subscription item with new value.
            value = newValue;
            // Notification uses the bound attribute's Name, so SetAttributeData must have run
            // before the first data change.
            parent.CallPropertyChanged(attribute.Name);
            
        }

        /// <summary>
        /// Write value to resolver.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="forceSetValue">if set to <c>true</c> [force set value].</param>
        internal void WriteValue(VTS value, bool forceSetValue = false)
        { // added forceSetValue member - used only for writing DateTime to position in log. Only used internally.
            // Until attribute data is bound, writes are dropped without any error or notification.
            if (attribute != null)
            {
                var vts = new VTS();
                // forceSetValue is forwarded as given; the helpers in SystemGroup only pass true
                // when their caller asks for it.
                attribute.SetValue(value, forceSetValue);
                value = vts;
            }
        }

        /// <summary>
        /// Reads the value from service.
        /// </summary>
        /// <returns>The VTS value.</returns>
        internal VTS ReadValue()
        {
            if (attribute != null)
            {
                // Every read refreshes the cached value from the bound attribute.
                value = attribute.Value;
                return this.value;
            }
            // Null means "not bound yet". Most SystemGroup readers dereference this result
            // directly, but ReadIntOrDefaultValue checks it.
            return null;
        }

        /// <summary>
        /// Sets attribute data
        /// </summary>
        /// <param name="attributeData">attributeData</param>
        public void SetAttributeData(IAttributeData attributeData)
        {
            attribute = attributeData;
        }

        #endregion 
    }
}
