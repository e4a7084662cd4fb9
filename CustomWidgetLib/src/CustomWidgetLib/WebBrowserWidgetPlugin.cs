using System;
using System.Collections.Generic;

namespace CustomWidgetLib
{
    /// <summary>
    /// Base plugin implementation of IWidgetPlugin
    /// </summary>
    public class WebBrowserWidgetPlugin : IWidgetPlugin
    {
        /// <summary>
        /// All three fields stay null until Initialize and RegisterReloadHelper are called.
        /// </summary>
        IBrowserProxy proxy = null;
        IViewControl view = null;
        WidgetReloaderHelper reloadHelper = null;
        #region virtual methods
        /// <summary>
        /// Plugin Initialize method invoked after widget serialized and initialized
        /// </summary>
        /// <param name="browserProxy">Your Web Browser address, or control</param>
        /// <param name="viewControl">Your View control address, or control</param>
        public void Initialize(IBrowserProxy browserProxy, IViewControl viewControl)
        {
            // This must run before RegisterReloadHelper. The helper is built from these fields,
            // and a null browserProxy makes RegisterReloader throw.
            this.proxy = browserProxy;
            this.view = viewControl;
        }

        /// <summary>
        /// Register reload helper for widget. The sequence is [update url] -> [register widgetProxy] -> ...[update homeurl] -> [register widgetProxy]
        /// </summary>
        /// <param name="onGetProperties">Function for get properties need to be registered</param>
        /// <param name="onGetCommands">Function for get commands need to be registered</param>
        /// <param name="onGetSecurityLevel">Function for get security level need to be registered</param>
        /// <param name="widgetHomeUrl">The home url of the widget's index page. eg. file://C:/ProgramData/.../resources/index.html. It will be used to load proxy.js. 
        /// Using url instead of code because of trimming</param>
        /// <param name="useSdk">Flag for whether load sdk.js</param>
        public void RegisterReloadHelper(Func<Dictionary<string, object>> onGetProperties, Func<Dictionary<string, object[]>> onGetCommands, Func<String> onGetSecurityLevel, String widgetHomeUrl, bool useSdk)
        {
            // Auto-resize is always off here. Each call builds a new helper, which adds its own
            // loading-state handler.
            this.reloadHelper = new WidgetReloaderHelper(proxy, view, widgetHomeUrl, useSdk, false);
            this.reloadHelper.RegisterReloader(onGetProperties, onGetCommands, onGetSecurityLevel);
        }

        /// <summary>
        /// override this method for do something before widget set property value
        /// </summary>
        /// <param name="name">updated property name</param>
        /// <param name="inputValue">value be <paramref name="name"/></param>
        /// <param name="actualValue">cache refreshed actual value</param>
        /// <param name="isBypassDefaultBehavior"><c>true</c> for called widget do not continue process logics, otherwise <c>false</c>.</param>
        public void OnBeforeSetPropertyValue(string name, string inputValue, out string actualValue, out bool isBypassDefaultBehavior)
        {
            // By default the value passes through unchanged and the widget continues with its own
            // handling.
            isBypassDefaultBehavior = false;
            actualValue = inputValue;
            if(proxy != null && !String.IsNullOrEmpty(name))
            {
                // Only the property URL, in any case, is intercepted. The browser navigates here
                // and the widget's own handling is skipped. Before Initialize, when proxy is null,
                // URL is handled normally.
                if(name.ToUpperInvariant() == "URL")
                {
                    // Navigate to target url directly
                    isBypassDefaultBehavior = true;
                    proxy.NavigateTo(inputValue);
                }
            }
        }

        /// <summary>
        /// override this method for do something after widget set property value
        /// </summary>
        /// <param name="name">updated property name</param>
        /// <param name="inputValue">value be <paramref name="name"/></param>
        /// <param name="actualValue">new value for <paramref name="name"/></param>
        public void OnAfterSetPropertyValue(String name, String inputValue, String actualValue)
        {

        }

        /// <summary>
        /// override this method for undo something after widget applied autosize.
        /// </summary>
        /// <param name="left">New left value for widget</param>
        /// <param name="top">New top value for widget</param>
        /// <param name="width">New width value widget</param>
        /// <param name="height">New height value for widget</param>
        public void OnAfterWidgetApplyAutoSize(double left, double top, double width, double height)
        {

        }

        /// <summary>
        /// override this method for undo something after widget invoked ExecuteEventCommand with specified event command name and args
        /// </summary>
        /// <param name="eventName">Event name setting in widget</param>
        /// <param name="args">Event arguments include event name and parameter from widget</param>
        public void OnAfterWidgetExecuteEventCommand(String eventName, Object args)
        {

        }

        /// <summary>
        /// override this method for do something after widget ready
        /// </summary>
        /// <param name="sender">Widget itself</param>
        /// <param name="e">Event Args</param>
        public void OnAfterWidgetNotifyIsReady(Object sender, EventArgs e)
        {

        }
        /// <summary>
        /// override this method for do something after widget changed value on property editor in IDE.
        /// </summary>
        /// <param name="propertyName">Property name changed value</param>
        /// <param name="widgetValue">New value widget</param>
        /// <param name="actualValue">New value for propertyName</param>
        public void OnAfterWidgetPropertyChanged(String propertyName, Object widgetValue, Object actualValue)
        {

        }

        /// <summary>
        /// override this method for do something before widget apply autosize for specified position.
        /// </summary>
        /// <param name="left">New left value for widget</param>
        /// <param name="top">New top value for widget</param>
        /// <param name="width">New width value widget</param>
        /// <param name="height">New height value for widget</param>
        /// <param name="isBypassDefaultBehavior"><c>true</c> for called widget do not continue process logics, otherwise <c>false</c>.</param>
        public void OnBeforeWidgetApplyAutoSize(double left, double top, double width, double height, out bool isBypassDefaultBehavior)
        {
            // The widget always goes on to apply auto-size itself.
            isBypassDefaultBehavior = false;
        }

        /// <summary>
        /// override this method for do something before widget invoked ExecuteEventCommand with specified event command name and args
        /// </summary>
        /// <param name="eventName">Event name setting in widget</param>
        /// <param name="args">Event arguments include event name and parameter from widget</param>
        /// <param name="isBypassDefaultBehavior"><c>true</c> for called widget do not continue process logics, otherwise <c>false</c>.</param>
        public void OnBeforeWidgetExecuteEventCommand(String eventName, Object args, out bool isBypassDefaultBehavior)
        {
                // The widget always goes on to execute the event command.
                isBypassDefaultBehavior = false;
        }
        /// <summary>
        /// Override this method for do something before widget call ready event.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        /// <param name="isBypassDefaultBehavior"></param>
        public void OnBeforeWidgetNotifyIsReady(Object sender, EventArgs e, out bool isBypassDefaultBehavior)
        {
            // The widget always goes on to raise its ready event.
            isBypassDefaultBehavior = false;
        }
        /// <summary>
        /// override this method for do something before widget changed value on property editor in IDE.
        /// </summary>
        /// <param name="propertyName">Property name changed value</param>
        /// <param name="widgetValue">New value widget</param>
        /// <param name="actualValue">New value for propertyName</param>
        /// <param name="isBypassDefaultBehavior"><c>true</c> for called widget do not continue process logics, otherwise <c>false</c>.</param>
        public void OnBeforeWidgetPropertyChanged(String propertyName, Object widgetValue, out Object actualValue, out bool isBypassDefaultBehavior)
        {
            // properties being saved
            actualValue = widgetValue;
            // The editor value is saved unchanged and the widget continues.
            isBypassDefaultBehavior = false;
        }
        #endregion
    }
}
