namespace CustomWidgetLib
{
    /// <summary>
    /// Handles a property value changed by the widget.
    /// </summary>
    /// <param name="propertyName">The property name.</param>
    /// <param name="value">The value.</param>
    public delegate void OnPropertyChangedHandler(string propertyName, object value);
}
