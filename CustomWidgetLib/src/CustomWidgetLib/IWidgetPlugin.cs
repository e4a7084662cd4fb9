using System;
using System.Collections.Generic;

namespace CustomWidgetLib
{
    /// <summary>
    /// A widget plugin: hooks run before and after each widget notification and property set.
    /// </summary>
    public interface IWidgetPlugin
    {
        /// <summary>
        /// Initialize the plugin with the widget's browser and view.
        /// </summary>
        /// <param name="browserProxy">The browser proxy.</param>
        /// <param name="viewControl">The view control.</param>
        void Initialize(IBrowserProxy browserProxy, IViewControl viewControl);

        /// <summary>
        /// Register the reload helper of the widget.
        /// </summary>
        /// <param name="onGetProperties">Gets the properties to register.</param>
        /// <param name="onGetCommands">Gets the commands to register.</param>
        /// <param name="onGetSecurityLevel">Gets the security level to register.</param>
        /// <param name="widgetHomeUrl">The home url of the widget's index page.</param>
        /// <param name="useSdk">Whether the widget uses the sdk.</param>
        void RegisterReloadHelper(Func<Dictionary<string, object>> onGetProperties, Func<Dictionary<string, object[]>> onGetCommands, Func<String> onGetSecurityLevel, String widgetHomeUrl, bool useSdk);

        /// <summary>
        /// Before a property value is set to the widget.
        /// </summary>
        void OnBeforeSetPropertyValue(string name, string inputValue, out string actualValue, out bool isBypassDefaultBehavior);

        /// <summary>
        /// After a property value was set to the widget.
        /// </summary>
        void OnAfterSetPropertyValue(String name, String inputValue, String actualValue);

        /// <summary>
        /// Before the widget applies auto size.
        /// </summary>
        void OnBeforeWidgetApplyAutoSize(double left, double top, double width, double height, out bool isBypassDefaultBehavior);

        /// <summary>
        /// After the widget applied auto size.
        /// </summary>
        void OnAfterWidgetApplyAutoSize(double left, double top, double width, double height);

        /// <summary>
        /// Before the widget executes an event command.
        /// </summary>
        void OnBeforeWidgetExecuteEventCommand(String eventName, Object args, out bool isBypassDefaultBehavior);

        /// <summary>
        /// After the widget executed an event command.
        /// </summary>
        void OnAfterWidgetExecuteEventCommand(String eventName, Object args);

        /// <summary>
        /// Before the widget raises its ready event.
        /// </summary>
        void OnBeforeWidgetNotifyIsReady(Object sender, EventArgs e, out bool isBypassDefaultBehavior);

        /// <summary>
        /// After the widget raised its ready event.
        /// </summary>
        void OnAfterWidgetNotifyIsReady(Object sender, EventArgs e);

        /// <summary>
        /// Before a property change of the widget is passed on.
        /// </summary>
        void OnBeforeWidgetPropertyChanged(String propertyName, Object widgetValue, out Object actualValue, out bool isBypassDefaultBehavior);

        /// <summary>
        /// After a property change of the widget was passed on.
        /// </summary>
        void OnAfterWidgetPropertyChanged(String propertyName, Object widgetValue, Object actualValue);
    }
}
