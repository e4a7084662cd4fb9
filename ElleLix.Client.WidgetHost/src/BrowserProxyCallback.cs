/*
 * Receives widget notifications from the widget model and re-raises them as .NET events for the
 * host. Property changes arrive as JSON text, which is parsed into a name and a value before the
 * event is raised. The other notifications are forwarded unchanged, and each raise is skipped when
 * nothing is subscribed.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using CustomWidgetLib;
using Newtonsoft.Json;

using ElleLix.Diagnostics;

namespace ElleLix.Client.WidgetHost
{
    /// <summary>
    /// Proxy callback for widget events.
    /// </summary>
    public class BrowserProxyCallback : IBrowserProxyCallback
    {
        #region Events

        /// <summary>
        /// Event of event commands execution.
        /// </summary>
        [SuppressMessage("Microsoft.Naming", "CA1710:IdentifiersShouldHaveCorrectSuffix")]
        public event OnEventCommandExecutedHandler EventCommandExecuted;

        /// <summary>
        /// Property changed event.
        /// </summary>
        [SuppressMessage("Microsoft.Naming", "CA1710:IdentifiersShouldHaveCorrectSuffix")]
        public event OnPropertyChangedHandler PropertyChanged;

        /// <summary>
        /// Event of widget ready.
        /// </summary>
        public event EventHandler<EventArgs> WidgetReady;

        /// <summary>
        /// Event of apply auto size.
        /// </summary>
        [SuppressMessage("Microsoft.Naming", "CA1710:IdentifiersShouldHaveCorrectSuffix")]
        public event OnApplyAutoSizeHandler AutoSizeApplied;

        #endregion

        #region IBrowserProxyCallback methods

        /// <summary>
        /// Nothing is parsed when there are no subscribers or when data is null. Payloads that
        /// parse to null or carry an empty property name are dropped silently. Any exception from
        /// parsing or from a subscriber is logged as a warning instead of reaching the caller.
        /// </summary>
        public void NotifyOnPropertyChanged(object data)
        {
            if (this.PropertyChanged != null && data != null)
            {
                try
                {
                    // data is turned into text with ToString, so it must render as JSON for
                    // parsing to succeed.
                    var stateData = JsonConvert.DeserializeObject<Data>(data.ToString());
                    if (stateData == null)
                    {                                              
                        return;
                    }

                    if (string.IsNullOrEmpty(stateData.PropName))
                    {                       
                        return;    
                    }

                    PropertyChanged.Invoke(stateData.PropName, stateData.Value);
                }
                catch (Exception ex)
                {
                    Logger.LogWarning(() => ex.ToString(), null);
                }
            }
        }

        public void ExecuteCommand(string commandName, object args)
        {
            EventCommandExecuted?.Invoke(commandName, args);
        }


        public void NotifyWidgetReady()
        {
            // A new EventArgs instance is passed on each call, with this callback object as the
            // sender.
            WidgetReady?.Invoke(this, new EventArgs());
        }


        public void ApplyAutoSize(double left, double top, double width, double height)
        {
            AutoSizeApplied?.Invoke(left, top, width, height);
        }

        #endregion
    }
}
