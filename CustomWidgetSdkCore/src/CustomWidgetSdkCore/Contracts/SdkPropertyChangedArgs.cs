using System;

namespace CustomWidgetSdkCore.Contracts
{
    /// <summary>
    /// Class the is the agrguments for a Property Changed Event triggered by the widgetSdk.
    /// </summary>
    public class SdkPropertyChangedArgs : EventArgs
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SdkPropertyChangedArgs"/> class.
        /// </summary>
        /// <param name="propertyName">Name of the property.</param>
        /// <param name="newValue">The new value associated with the property.</param>
        public SdkPropertyChangedArgs(string propertyName, object newValue)
        {
            // Both properties stay settable after construction. Handlers read NewValue when the
            // event is raised.
            this.PropertyName = propertyName;
            // May be null. The proxy then falls back to reading the property's current value.
            this.NewValue = newValue;
        }

        /// <summary>
        /// Gets the name of the property that triggered the event.
        /// </summary>
        /// <value>
        /// The name of the property.
        /// </value>
        public string PropertyName { get; set; }

        /// <summary>
        /// Gets the new value associated with the property when the event was triggered.
        /// </summary>
        /// <value>
        /// The new value associated with the prperty.
        /// </value>
        public object NewValue { get; set; }
    }
}
