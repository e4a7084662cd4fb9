using System;

namespace CustomWidgetLib
{
    /// <summary>
    /// The .NET object the page calls back: readiness, property changes, commands and auto size.
    /// </summary>
    public interface IBrowserProxyCallback
    {
        /// <summary>
        /// When the page's widget is ready.
        /// </summary>
        event EventHandler<EventArgs> WidgetReady;

        /// <summary>
        /// When the page changed a property value.
        /// </summary>
        event OnPropertyChangedHandler PropertyChanged;

        /// <summary>
        /// When the page executed an event command.
        /// </summary>
        event OnEventCommandExecutedHandler EventCommandExecuted;

        /// <summary>
        /// When the page applied its auto size.
        /// </summary>
        event OnApplyAutoSizeHandler AutoSizeApplied;

        /// <summary>
        /// Called by the page when its widget is ready.
        /// </summary>
        void NotifyWidgetReady();

        /// <summary>
        /// Called by the page with a changed property.
        /// </summary>
        /// <param name="data">The property name and value.</param>
        void NotifyOnPropertyChanged(object data);

        /// <summary>
        /// Called by the page to execute an event command.
        /// </summary>
        /// <param name="commandName">The command name.</param>
        /// <param name="args">The arguments.</param>
        void ExecuteCommand(string commandName, object args);

        /// <summary>
        /// Called by the page with its auto size.
        /// </summary>
        /// <param name="left">The left position.</param>
        /// <param name="top">The top position.</param>
        /// <param name="width">The width.</param>
        /// <param name="height">The height.</param>
        void ApplyAutoSize(double left, double top, double width, double height);
    }
}
