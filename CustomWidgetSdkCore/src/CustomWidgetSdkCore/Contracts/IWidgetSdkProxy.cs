namespace CustomWidgetSdkCore.Contracts
{
    using System;

    /// <summary>
    /// Interface for the widget SDK proxy. Used by widgets.
    /// </summary>
    public interface IWidgetSdkProxy : IDisposable
    {
        /// <summary>
        /// Initializes the specified SDK implementation.
        /// </summary>
        /// <param name="sdkImplementation">The SDK implementation.</param>
        /// <param name="symbolSdkImplementation">The symbol SDK implementation</param>
        /// <param name="serialization">The serialization.</param>
        void Init(IWidgetSdk sdkImplementation, IWidgetSymbolSdk symbolSdkImplementation, ISerialization serialization);

        /// <summary>
        /// Gets the widget id.
        /// </summary>
        /// <returns></returns>
        string SdkGetWidgetId();

        /// <summary>
        /// Executes a method.
        /// </summary>
        /// <param name="category">The category name.</param>
        /// <param name="component">The component name.</param>
        /// <param name="action">The action name.</param>
        /// <param name="parametersJson">The parameters json.</param>
        /// <param name="callback">The callback.</param>
        /// <returns></returns>
        string SdkExecuteMethod(string category, string component, string action, string parametersJson, Action<string> callback = null);

        /// <summary>
        /// Registers for property changed.
        /// </summary>
        /// <param name="propertyName">Name of the property.</param>
        /// <param name="callback">The callback.</param>
        /// <returns></returns>
        string SdkRegPropertyChanged(string propertyName, Action<string> callback);

        /// <summary>
        /// Writes the property value.
        /// </summary>
        /// <param name="propertyName">Name of the property.</param>
        /// <param name="valueJson">The value json.</param>
        void SdkWritePropertyValue(string propertyName, string valueJson);
    }
}
