using System;

namespace CustomWidgetSdkCore.Contracts
{
    /// <summary>
    /// Interface for the Widget_symbol specific SDK contract.  Wraps the SDK data to make the widget available on a symbol.
    /// </summary>
    public interface IWidgetSymbolSdk
    {
        #region Properties

        /// <summary>
        /// The name of the Object that owns the widget.
        /// </summary>
        string OwningObject { get; set; }
        #endregion

        #region Events

        /// <summary>
        /// Event handler for the OwningObject Changed event.
        /// </summary>
        event OnSdkPropertyChangedHandler OwningObjectChanged;
        #endregion


    }


    /// <summary>
    /// Event Handler for widget Property Changed events.  Called when a change on of the properties takes place.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="args">The arguments for a property changed event, include the property name and the new property value.</param>
    public delegate void OnSdkPropertyChangedHandler(object sender, SdkPropertyChangedArgs args);
}
