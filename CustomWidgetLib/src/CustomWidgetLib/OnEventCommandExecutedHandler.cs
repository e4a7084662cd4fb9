namespace CustomWidgetLib
{
    /// <summary>
    /// Handles an event command executed by the widget.
    /// </summary>
    /// <param name="eventName">The event name.</param>
    /// <param name="args">The arguments.</param>
    public delegate void OnEventCommandExecutedHandler(string eventName, object args);
}
