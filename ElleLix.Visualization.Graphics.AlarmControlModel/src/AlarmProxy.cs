using System;
using System.Threading;
using System.Runtime.CompilerServices;
using ElleLix.Visualization.Graphics.MAContractsLib;
using ElleLix.Visualization.Graphics.MAContractsLib.Contracts.ServicesContracts;

namespace ElleLix.Visualization.Graphics.AlarmControlModel
{
    /// <summary>
    /// AlarmProxy class.
    /// </summary>
    public class AlarmProxy : DisposeBase, IAlarmProxy
    {
        /// <summary>
        /// The alarm manager proxy instance.
        /// </summary>
        private AlarmManagerProxy alarmManagerProxy = null;

        /// <summary>
        /// The client mode instance.
        /// </summary>
        private ClientMode clientMode = ClientMode.TableView;

        /// <summary>
        /// The event handler for AlarmChanged.
        /// </summary>
        private EventHandler<AlarmMgrDataProviderCOM.GetAlarmChangesCompletedEventArgs> alarmChanged;

        /// <summary>
        /// The event handler for ActiveAlarmReceived.
        /// </summary>
        private EventHandler<AlarmMgrDataProviderCOM.GetAlarmsCompletedEventArgs> activeAlarmReceived;

        /// <summary>
        /// The event handler for AckAlarmFinished.
        /// </summary>
        private EventHandler<AckAlarmEventArgs> ackAlarmFinished;

        /// <summary>
        /// Determine whether the mode has checked.
        /// </summary>
        private bool isModeChecked = false;

        /// <summary>
        /// The client mode lock.
        /// </summary>
        private object clientModeLock = new object();

        /// <summary>
        ///  Initializes a new instance of the <see cref="AlarmProxy" /> class.
        /// </summary>
        /// <param name="uiContext">
        /// Current thread`s SynchronizationContext
        /// </param>
        /// <param name="uiThread">
        /// Current thread
        /// </param>
        public AlarmProxy(SynchronizationContext uiContext = null, Thread uiThread = null)
        {
            // uiContext and uiThread are passed straight to AlarmManagerProxy. Its three events
            // are re-raised through this class's own events, with the original sender.
            this.alarmManagerProxy = new AlarmManagerProxy(uiContext, uiThread);
            this.alarmManagerProxy.AlarmChanged += OnGetAlarmChangesCompleted;
            this.alarmManagerProxy.ActiveAlarmReceived += OnActiveAlarmReceived;
            this.alarmManagerProxy.AckAlarmFinished += OnAckAlarmFinished;
        }

        /// <summary>
        /// define the event instance for AlarmChanged.
        /// </summary>
        public event EventHandler<AlarmMgrDataProviderCOM.GetAlarmChangesCompletedEventArgs> AlarmChanged
        {
            add
            {
                // Lock-free add. Combine builds a new delegate from the value just read, and
                // CompareExchange stores it only if the field still holds that value. Otherwise
                // the loop retries with the current value, so a concurrent add or remove is not
                // lost.
                var oldEvent = this.alarmChanged;
                EventHandler<AlarmMgrDataProviderCOM.GetAlarmChangesCompletedEventArgs> newEvent;
                EventHandler<AlarmMgrDataProviderCOM.GetAlarmChangesCompletedEventArgs> comparand;

                do
                {
                    comparand = oldEvent;
                    newEvent = (EventHandler<AlarmMgrDataProviderCOM.GetAlarmChangesCompletedEventArgs>)Delegate.Combine(comparand, value);
                    oldEvent = Interlocked.CompareExchange(ref this.alarmChanged, newEvent, comparand);
                }
                while (!ReferenceEquals(oldEvent, comparand));
            }

            remove
            {
                // Same compare-and-swap loop as add, using Delegate.Remove.
                var oldEvent = this.alarmChanged;
                EventHandler<AlarmMgrDataProviderCOM.GetAlarmChangesCompletedEventArgs> newEvent;

                do
                {
                    newEvent = (EventHandler<AlarmMgrDataProviderCOM.GetAlarmChangesCompletedEventArgs>)Delegate.Remove(oldEvent, value);
                    oldEvent = Interlocked.CompareExchange(ref this.alarmChanged, newEvent, oldEvent);
                }
                while (oldEvent != newEvent);
            }
        }

        /// <summary>
        /// define the event instance for ActiveAlarmReceived.
        /// </summary>
        public event EventHandler<AlarmMgrDataProviderCOM.GetAlarmsCompletedEventArgs> ActiveAlarmReceived
        {
            add
            {
                // Same compare-and-swap pattern as the AlarmChanged accessors.
                var oldEvent = this.activeAlarmReceived;
                EventHandler<AlarmMgrDataProviderCOM.GetAlarmsCompletedEventArgs> newEvent;
                EventHandler<AlarmMgrDataProviderCOM.GetAlarmsCompletedEventArgs> comparand;

                do
                {
                    comparand = oldEvent;
                    newEvent = (EventHandler<AlarmMgrDataProviderCOM.GetAlarmsCompletedEventArgs>)Delegate.Combine(comparand, value);
                    oldEvent = Interlocked.CompareExchange(ref this.activeAlarmReceived, newEvent, comparand);
                }
                while (!ReferenceEquals(oldEvent, comparand));
            }

            remove
            {
                var oldEvent = this.activeAlarmReceived;
                EventHandler<AlarmMgrDataProviderCOM.GetAlarmsCompletedEventArgs> newEvent;

                do
                {
                    newEvent = (EventHandler<AlarmMgrDataProviderCOM.GetAlarmsCompletedEventArgs>)Delegate.Remove(oldEvent, value);
                    oldEvent = Interlocked.CompareExchange(ref this.activeAlarmReceived, newEvent, oldEvent);
                }
                while (oldEvent != newEvent);
            }
        }

        /// <summary>
        /// define the event instance for AckAlarmFinished.
        /// </summary>
        public event EventHandler<AckAlarmEventArgs> AckAlarmFinished
        {
            add
            {
                // Same compare-and-swap pattern as the AlarmChanged accessors.
                var oldEvent = this.ackAlarmFinished;
                EventHandler<AckAlarmEventArgs> newEvent;
                EventHandler<AckAlarmEventArgs> comparand;

                do
                {
                    comparand = oldEvent;
                    newEvent = (EventHandler<AckAlarmEventArgs>)Delegate.Combine(comparand, value);
                    oldEvent = Interlocked.CompareExchange(ref this.ackAlarmFinished, newEvent, comparand);
                }
                while (!ReferenceEquals(oldEvent, comparand));
            }

            remove
            {
                var oldEvent = this.ackAlarmFinished;
                EventHandler<AckAlarmEventArgs> newEvent;

                do
                {
                    newEvent = (EventHandler<AckAlarmEventArgs>)Delegate.Remove(oldEvent, value);
                    oldEvent = Interlocked.CompareExchange(ref this.ackAlarmFinished, newEvent, oldEvent);
                }
                while (oldEvent != newEvent);
            }
        }

        /// <summary>
        /// Dispose the managed resource.
        /// </summary>
        protected override void DisposeManaged()
        {
            // A failure while detaching or disposing is logged and not rethrown; alarmManagerProxy
            // then stays non-null.
            if (this.alarmManagerProxy != null)
            {
                try
                {
                    // Detached before Dispose so these two events no longer reach this instance.
                    this.alarmManagerProxy.AlarmChanged -= OnGetAlarmChangesCompleted;
                    this.alarmManagerProxy.ActiveAlarmReceived -= OnActiveAlarmReceived;
                    this.alarmManagerProxy.Dispose();
                    this.alarmManagerProxy = null;
                }
                catch (Exception e)
                {
                    e.LogToSmc();
                }
            }
        }

        /// <summary>
        /// Subscribe alarm query with some client mode.
        /// </summary>
        /// <param name="query">
        /// the aggregated query string.
        /// </param>
        /// <param name="clientMode">
        /// the current client mode.
        /// </param>
        /// <param name="minPriority">
        /// the filter condition for min priority.
        /// </param>
        /// <param name="maxPriority">
        /// the filter condition for max priority.
        /// </param>
        /// <param name="filterState">
        /// the filter state.
        /// </param>
        /// <param name="isRetainHidden">
        /// check if retain hidden items.
        /// </param>
        /// <returns>
        /// check if subscribe succeed or not.
        /// </returns>
        public bool Subscribe(string query, ClientMode clientMode = ClientMode.TableView, short minPriority = 1, short maxPriority = 999, FilterState filterState = FilterState.All, bool isRetainHidden = false)
        {
            // The mode must be set before Execute, because GetProxy picks the proxy from it. An
            // unsupported mode makes this return false without calling the alarm manager.
            this.ChangeClientMode(clientMode);

            return this.Execute(proxy =>
            {
                return proxy.Subscribe(query, clientMode, minPriority, maxPriority, filterState, isRetainHidden);
            });
        }

        /// <summary>
        /// Set alarm data filter locally.
        /// </summary>
        /// <param name="filterRules">
        /// the filter rules.
        /// </param>
        /// <param name="localeId">
        /// the local ID.
        /// </param>
        /// <returns>
        /// check if filter successfully.
        /// </returns>
        public bool SetFilter(string filterRules, int localeId)
        {
            return this.Execute(proxy =>
            {
                return proxy.SetFilter(filterRules, localeId);
            });
        }

        /// <summary>
        /// Get all the alarms
        /// </summary>
        /// <returns>
        /// all of the alarms
        /// </returns>
        public AlarmMgrDataProviderCOM.AlarmRecord[] GetAllAlarms()
        {
            return this.Execute(proxy =>
            {
                // An empty array, not null, is returned when no call is made or the call fails.
                return proxy.GetAllAlarms();
            }, new AlarmMgrDataProviderCOM.AlarmRecord[0]);
        }

        /// <summary>
        /// Get the updating alarms in an async way
        /// </summary>
        public void GetUpdatedAlarmAsync()
        {
            this.Execute(proxy =>
            {
                proxy.GetUpdatedAlarmAsync();
                // The true only fits Func<IAlarmProxy, bool>; the result is discarded.
                return true;
            });
        }

        /// <summary>
        /// Get the active alarms in an async way
        /// </summary>
        public void GetActiveAlarmAsync()
        {
            this.Execute(proxy =>
            {
                proxy.GetActiveAlarmAsync();
                return true;
            });
        }

        /// <summary>
        /// Get changed count
        /// </summary>
        /// <returns>
        /// the changed counts
        /// </returns>
        public int GetChangedCount()
        {
            return this.Execute(proxy =>
            {
                // -1 means the count could not be read, either because the mode is unsupported or
                // because the call failed.
                return proxy.GetChangedCount();
            }, -1);
        }

        /// <summary>
        /// Get alarm total count
        /// </summary>
        /// <returns>
        /// the total count
        /// </returns>
        public int GetTotalCount()
        {
            return this.Execute(proxy =>
            {
                return proxy.GetTotalCount();
            }, -1);
        }

        /// <summary>
        /// Get all alarm count and changed count
        /// </summary>
        /// <param name="changedCount">
        /// Changed count
        /// </param>
        /// <returns>
        /// Total count
        /// </returns>
        public int GetCounts(out int changedCount)
        {
            int changeCount = -1;
            // A lambda cannot assign an out parameter, so the value goes through a local, which
            // stays -1 when the call is skipped.
            int count = this.Execute(proxy => proxy.GetCounts(out changeCount), -1);
            changedCount = changeCount;
            return count;
        }

        /// <summary>
        /// ACk selected ID by operator
        /// </summary>
        /// <param name="selectedAlarmsId">
        /// the ID of the selected alarms
        /// </param>
        /// <param name="comment">
        /// the comment of the ack
        /// </param>
        /// <param name="operatorName">
        /// the operator name
        /// </param>
        /// <param name="operatorNode">
        /// the operator Nnode name
        /// </param>
        /// <param name="operatorDomain">
        /// the operator Domain name
        /// </param>
        /// <param name="operatorFullName">
        /// the operator FullName
        /// </param>
        /// <returns>
        /// acked or not
        /// </returns>
        public bool AckSelectedAlarms(string[] selectedAlarmsId, string comment, string operatorName, string operatorNode, string operatorDomain, string operatorFullName)
        {
            return this.Execute(proxy =>
            {
                return proxy.AckSelectedAlarms(selectedAlarmsId, comment, operatorName, operatorNode, operatorDomain, operatorFullName);
            });
        }

        /// <summary>
        /// Execute method with one  function.
        /// </summary>
        /// <param name="func">
        /// first paramater.
        /// </param>
        /// <returns>
        /// it execute correctly or not.
        /// </returns>
        private bool Execute(Func<IAlarmProxy, bool> func)
        {
            // false is the result for an unsupported mode, a null func or an exception.
            return this.Execute(func, false);
        }

        /// <summary>
        /// Execute method with two functions and one member name.
        /// </summary>
        /// <typeparam name="TResult">
        /// the type of the return value
        /// </typeparam>
        /// <param name="func">
        /// first paramater.
        /// </param>
        /// <param name="defaultValue">
        /// the default value
        /// </param>
        /// <param name="callerName">
        /// the name of the caller
        /// </param>
        /// <returns>
        /// the result value after calling.
        /// </returns>
        private TResult Execute<TResult>(Func<IAlarmProxy, TResult> func, TResult defaultValue, [CallerMemberName] string callerName = "")
        {
            // Every public call goes through here. No proxy or no func returns defaultValue. An
            // exception is logged with the calling member's name and also returns defaultValue, so
            // callers never see it thrown.
            IAlarmProxy proxy = this.GetProxy();
            if (proxy == null || func == null)
            {
                return defaultValue;
            }

            try
            {
                return func(proxy);
            }
            catch (Exception e)
            {
                e.LogToSmc(callerName);
            }

            return defaultValue;
        }

        /// <summary>
        /// Change the client mode
        /// </summary>
        /// <param name="newMode">
        /// the new mode of the client
        /// </param>
        private void ChangeClientMode(ClientMode newMode)
        {
            lock (this.clientModeLock)
            {
                if (newMode != this.clientMode)
                {
                    // Clearing isModeChecked lets the unsupported-mode warning be logged again,
                    // once, after each mode switch.
                    this.isModeChecked = false;
                    this.clientMode = newMode;
                }
            }
        }

        /// <summary>
        /// Get Alarmproxy instance
        /// </summary>
        /// <returns>
        /// The proxy instance
        /// </returns>
        private IAlarmProxy GetProxy()
        {
            // Only TableView and TreeView are served, both by the same alarm manager proxy; any
            // other mode gets null plus a single warning.
            switch (this.clientMode)
            {
                case ClientMode.TableView:
                case ClientMode.TreeView:
                    return this.alarmManagerProxy;
                default:
                    if (!this.isModeChecked)
                    {
                        ElleLix.Diagnostics.Logger.LogWarning(() => string.Format("Current Client Mode: {0} not supported.", this.clientMode));
                        this.isModeChecked = true;
                    }

                    return null;
            }
        }

        /// <summary>
        /// trigger the event handler for AlarmChanged.
        /// </summary>
        /// <param name="sender">
        /// the object who sends this message.
        /// </param>
        /// <param name="e">
        /// the instance of AlarmMgrDataProviderCOM.GetAlarmChangesCompletedEventArgs.
        /// </param>
        private void OnGetAlarmChangesCompleted(object sender, AlarmMgrDataProviderCOM.GetAlarmChangesCompletedEventArgs e)
        {
            // Re-raises the inner event with its sender and arguments unchanged; nothing happens
            // when no one has subscribed.
            if (this.alarmChanged != null)
            {
                this.alarmChanged(sender, e);
            }
        }

        /// <summary>
        /// trigger the event handler for ActiveAlarmReceived.
        /// </summary>
        /// <param name="sender">
        /// the object who sends this message.
        /// </param>
        /// <param name="e">
        /// the instance of AlarmMgrDataProviderCOM.GetAlarmsCompletedEventArgs
        /// </param>
        private void OnActiveAlarmReceived(object sender, AlarmMgrDataProviderCOM.GetAlarmsCompletedEventArgs e)
        {
            // Re-raises the inner event with its sender and arguments unchanged.
            if (this.activeAlarmReceived != null)
            {
                this.activeAlarmReceived(sender, e);
            }
        }

        /// <summary>
        /// trigger the event handler for OnAckAlarmFinished.
        /// </summary>
        /// <param name="sender">
        /// the object who sends this message.
        /// </param>
        /// <param name="e">
        /// the instance of AckAlarmEventArgs
        /// </param>
        private void OnAckAlarmFinished(object sender, AckAlarmEventArgs e)
        {
            // Re-raises the inner event with its sender and arguments unchanged.
            if (this.ackAlarmFinished != null)
            {
                this.ackAlarmFinished(sender, e);
            }
        }
    }
}
