namespace ElleLix.Visualization.Graphics.AlarmControlModel
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using System.Threading;
    using System.Threading.Tasks;

    using AlarmMgrDataProviderCOM;

    using ElleLix.Diagnostics;
    using ElleLix.Visualization.Graphics.MAContractsLib;
    using ElleLix.Visualization.Graphics.MAContractsLib.Contracts;
    using ElleLix.Visualization.Graphics.MAContractsLib.Contracts.ServicesContracts;

    /// <summary>
    /// The AlarmManagerProxy Class
    /// </summary>
    public class AlarmManagerProxy : DisposeBase, IAlarmProxy
    {
        #region Delegates and Events

        /// <summary>
        /// The alarm changed
        /// </summary>
        public event EventHandler<GetAlarmChangesCompletedEventArgs> AlarmChanged;

        /// <summary>
        /// The active alarm received.
        /// </summary>
        public event EventHandler<GetAlarmsCompletedEventArgs> ActiveAlarmReceived;

        /// <summary>
        /// The acknowledge alarm finished.
        /// </summary>
        public event EventHandler<AckAlarmEventArgs> AckAlarmFinished;

        #endregion

        #region Constants and Fields

        /// <summary>
        /// The application name prefix
        /// </summary>
        private const string ApplicationNamePrefix = "Mobile_Access_";

        /// <summary>
        /// The get alarms method name
        /// </summary>
        private const string GetAlarmsMethodName = "GetAlarms";

        /// <summary>
        /// Whether the get alarms method was looked up.
        /// </summary>
        private static bool isGetAlarmsMethodLookedUp = false;

        /// <summary>
        /// The get alarms method
        /// </summary>
        private static MethodInfo getAlarmsMethod;

        /// <summary>
        /// The alarm provider.
        /// </summary>
        private AlarmMgrDataProvider alarmProvider;

        /// <summary>
        /// The provider lock.
        /// </summary>
        private object providerLock = new object();

        /// <summary>
        /// The subscribe lock.
        /// </summary>
        private object subscribeLock = new object();

        /// <summary>
        /// The snapshot lock.
        /// </summary>
        private object snapshotLock = new object();

        /// <summary>
        /// The application name
        /// </summary>
        private string applicationName;

        /// <summary>
        /// The context
        /// </summary>
        private SynchronizationContext context;

        /// <summary>
        /// The thread
        /// </summary>
        private Thread thread;

        /// <summary>
        /// The is subscribed.
        /// </summary>
        private bool isSubscribed = false;

        /// <summary>
        /// The last filter
        /// </summary>
        private string lastFilter = string.Empty;

        /// <summary>
        /// The last locale ID.
        /// </summary>
        private int lastLocaleId = -1;

        /// <summary>
        /// The processing snapshot count.
        /// </summary>
        private uint processingSnapshotCount = 0;

        /// <summary>
        /// The last snap active alarms count.
        /// </summary>
        private uint lastSnapActiveAlarmsCount = 0;

        /// <summary>
        /// The cancellation token
        /// </summary>
        private CancellationTokenSource cancellationToken;

        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="AlarmManagerProxy" /> class.
        /// </summary>
        /// <param name="uiContext">The UI Synchronization context.</param>
        /// <param name="uiThread">The UI thread.</param>
        public AlarmManagerProxy(SynchronizationContext uiContext = null, Thread uiThread = null)
        {
            // always new AlarmManager proxy when inited.
            this.cancellationToken = new CancellationTokenSource();
            // A fresh GUID gives each proxy instance its own consumer name.
            this.applicationName = AlarmManagerProxy.ApplicationNamePrefix + Guid.NewGuid();
            // The name passed to the provider is the unsigned decimal form of the string's hash,
            // not the prefixed GUID text. The value is not stable across processes.
            this.applicationName = ((uint)this.applicationName.GetHashCode()).ToString(CultureInfo.CurrentCulture);
            this.context = uiContext;
            this.thread = uiThread;
            // Disposal also runs when the application domain unloads, so the provider is cleaned
            // up even if the owner never disposes this instance.
            this.RegisterDomainUnloadAutoDispose();
        }

        #region MODEL INQUIRIES

        /// <summary>
        /// Gets the provider.
        /// </summary>
        /// <returns>The AlarmMgrDataProvider.</returns>
        private AlarmMgrDataProvider GetProvider()
        {
            bool locked = false;
            try
            {
                Monitor.Enter(this.providerLock, ref locked);

                // The provider is created lazily, at most once, under the lock. No new provider is
                // created once disposal has started, so a later call cannot bring back a
                // cleaned-up COM object.
                if (this.alarmProvider == null && !this.IsStartDisposing)
                {
                    // Any exception is logged and swallowed. alarmProvider may then be null or
                    // only partly set up, and Execute treats a null provider as a failure.
                    SendOrPostCallback createAction = (object t) =>
                    {
                        try
                        {
                            this.alarmProvider = new AlarmMgrDataProvider();
                            this.alarmProvider.UIContext = this.context;

                            // suspend publish and send message
                            this.alarmProvider.InitializeDummyConsumer(this.applicationName);

                            // subscribe receive snap changes updated and active alarm updated.
                            this.alarmProvider.GetActiveAlarmsCompleted += new GetActiveAlarmsCompletedEventHandler(this.OnGetActiveAlarmsCompleted);
                            this.alarmProvider.GetAlarmChangesCompleted += new GetAlarmChangesCompletedEventHandler(this.OnGetAlarmChangesCompleted);
                        }
                        catch (Exception e)
                        {
                            e.LogToSmc();
                        }
                    };

                    // If the current thread is Non-UI thread and the InitializeProvider is accessing UI proxy(we are trying to get the context here), then we need to initialize the COM object in UI threading context.
                    if (Thread.CurrentThread != this.thread && this.context != null)
                    {
                        // Send is synchronous, so the COM object exists before this method
                        // returns. The provider lock is released before Send and taken again
                        // by the UI thread while it runs the creation.
                        Monitor.Exit(this.providerLock);
                        locked = false;
                        this.context.Send(
                            t =>
                            {
                                lock (this.providerLock)
                                {
                                    if (this.alarmProvider == null && !this.IsStartDisposing)
                                    {
                                        createAction(t);
                                    }
                                }
                            },
                            null);
                    }
                    else
                    {
                        // In COM Programming: normally, if the caller is in the context of an STA thread, the calling thread creates the object in its own apartment.
                        createAction(null);
                    }
                }

                // This may be null if creation failed or disposal has started. Callers go through
                // Execute, which checks for null.
                return this.alarmProvider;
            }
            finally
            {
                if (locked)
                {
                    Monitor.Exit(this.providerLock);
                }
            }
        }

        /// <summary>
        /// Updates the query.
        /// </summary>
        /// <param name="newQuery">The new query.</param>
        /// <param name="isSummary">if RDP should work in summary mode. </param>
        /// <param name="minPriority">Min priority level. </param>
        /// <param name="maxPriority">Max priority level. </param>
        /// <param name="filterState">Alarm filter state. </param>
        /// <returns>
        /// If the query was updated.
        /// </returns>
        private bool UpdateQuery(string newQuery, bool isSummary = true, short minPriority = 1, short maxPriority = 999, FilterState filterState = FilterState.All)
        {
            // isSummary selects the query type: summary alarms, or alarms and events. Sorting is
            // always ascending.
            return this.Execute(provider => provider.UpdateAlarmQuery(newQuery, minPriority, maxPriority, isSummary ? eQueryType.QT_SUMMARY_ALARM : eQueryType.QT_ALARM_EVENT, eSortFlags.SF_ACCENDING, filterState));
        }

        /// <summary>
        /// Gets the count.
        /// </summary>
        /// <param name="changedCount">The changed count.</param>
        /// <returns>The alarm count combes from the selected filter.</returns>
        private int GetCount(out int changedCount)
        {
            int percentQuery;
            int activeAlarms, newAlarms, supressedAlarms, suppressedFilters;
            changedCount = -1;
            int totalAlarms = 0;
            int changeAlarmsCount = 0;
            // Statistics use no retry. On failure, both the total and the changed count are -1.
            if (this.Execute(provider => provider.GetStatistics(out percentQuery, out totalAlarms, out activeAlarms, out supressedAlarms, out suppressedFilters, out newAlarms, out changeAlarmsCount), retryCount: 0))
            {
                changedCount = changeAlarmsCount;
                return totalAlarms;
            }

            return -1;
        }

        /// <summary>
        /// Creates the snapshot.
        /// </summary>
        /// <param name="snapActiveAlarms">The total active alarms in snapshot.</param>
        /// <returns>True if create snapshot successful, False otherwise.</returns>
        private bool CreateSnapshot(out uint snapActiveAlarms)
        {
            // Snapshots are reference-counted. Only the first caller creates one on the provider;
            // nested callers reuse it and get the count recorded when it was created.
            lock (this.snapshotLock)
            {
                if (this.processingSnapshotCount <= 0)
                {
                    this.lastSnapActiveAlarmsCount = 0;
                    uint count = 0;
                    // The first argument passed is 0, and count receives the number of active
                    // alarms in the new snapshot.
                    if (this.Execute(provider => provider.SFCreateSnapshot(0, ref count), retryCount: 0))
                    {
                        this.processingSnapshotCount = 1;
                        snapActiveAlarms = count;
                        this.lastSnapActiveAlarmsCount = count;
                        return true;
                    }
                }
                else
                {
                    // A snapshot is already open, so this caller shares it. It returns false but
                    // still gets the earlier active-alarm count, and it must still call
                    // DeleteSnapshot to balance the count.
                    ++this.processingSnapshotCount;
                    snapActiveAlarms = this.lastSnapActiveAlarmsCount;
                    return false;
                }
            }

            // Reached only when the first caller's create attempt fails. The reference count stays
            // at zero, so a later DeleteSnapshot still takes the branch that deletes on the
            // provider and resets the count.
            snapActiveAlarms = 0;
            return false;
        }

        /// <summary>
        /// Deletes the snapshot.
        /// </summary>
        /// <returns>True if delete snapshot successful, False otherwise.</returns>
        private bool DeleteSnapshot()
        {
            lock (this.snapshotLock)
            {
                // The provider snapshot is deleted only when the last holder releases it. A count
                // of zero also takes this branch, so an unbalanced release resets the state
                // instead of going negative.
                if (this.processingSnapshotCount <= 1)
                {
                    this.Execute(provider => provider.SFDeleteSnapshot(), retryCount: 0);
                    this.lastSnapActiveAlarmsCount = 0;
                    this.processingSnapshotCount = 0;

                    return true;
                }

                // Other holders still use the snapshot, so only the reference count drops. For
                // example, three nested creates need three deletes before SFDeleteSnapshot runs.
                --this.processingSnapshotCount;
            }

            return false;
        }

        /// <summary>
        /// Gets the alarms.
        /// </summary>
        /// <param name="percentQuery">The percent query.</param>
        /// <returns>The alarm records.</returns>
        private AlarmRecord[] GetActiveAlarms(out int percentQuery)
        {
            // sufficient extensibility by using reflection.
            MethodInfo method = AlarmManagerProxy.GetAlarmsMethod;
            // A null method means the reflection lookup failed or found nothing. GetAllAlarms
            // catches this and falls back to per-index reads.
            if (method == null)
            {
                throw new ArithmeticException("[AlarmManagerProxy] GetAlarms failed. GetAlarms method is not found.");
            }

            percentQuery = 0;
            int percent = 0;
            // The provider's non-public GetAlarms is called through reflection. A null result, or
            // an object that is not an AlarmRecord array, counts as failure.
            var alarms = this.Execute(provider => method.Invoke(provider, new object[] { percent }) as AlarmRecord[], (AlarmRecord[])null);

            // A null here also covers a missing provider and exhausted retries, because Execute
            // then returns the default value.
            if (alarms == null)
            {
                throw new InvalidOperationException("[AlarmManagerProxy] GetAlarms failed. Cannot get alarms from GetAlarms method.");
            }

            percentQuery = percent;
            return alarms;
        }

        /// <summary>
        /// Executes the specified function.
        /// </summary>
        /// <param name="func">The function.</param>
        /// <param name="retryCount">The retry count.</param>
        /// <param name="callerName">Name of the caller.</param>
        /// <returns>If the execution was successful.</returns>
        private bool Execute(Func<AlarmMgrDataProvider, bool> func, int retryCount = 2, [CallerMemberName] string callerName = "")
        {
            // Any exception counts as false. A false returned by func is not retried; only thrown
            // exceptions are.
            bool result = this.Execute<bool>(func, false, retryCount, callerName);
            if (!result)
            {
                Logger.LogInfo(() => "[AlarmManagerProxy] ApplicationName: " + this.applicationName + " execute method \"" + callerName + "\" fail.");
            }

            return result;
        }

        /// <summary>
        /// Executes the specified function.
        /// </summary>
        /// <typeparam name="TResult">The return type of the function.</typeparam>
        /// <param name="func">The function.</param>
        /// <param name="defaultValue">The default value in case of an error.</param>
        /// <param name="retryCount">The retry count.</param>
        /// <param name="callerName">Name of the caller.</param>
        /// <returns>Returns the <typeparamref name="TResult" /> on successfull execution else the specified <paramref name="defaultValue" />. </returns>
        private TResult Execute<TResult>(Func<AlarmMgrDataProvider, TResult> func, TResult defaultValue, int retryCount = 2, [CallerMemberName] string callerName = "")
        {
            AlarmMgrDataProvider provider = this.Provider;
            // Nothing is attempted once disposal starts. Reading Provider may create the COM
            // object on first use.
            if (provider == null || func == null || this.IsStartDisposing)
            {
                return defaultValue;
            }

            try
            {
                return func.Invoke(provider);
            }
            catch (Exception e)
            {
                e.LogToSmc(callerName);

                // The call is retried recursively until retryCount reaches zero. The default of 2
                // allows up to three attempts, each one logged.
                if (retryCount > 0)
                {
                    return this.Execute(func, defaultValue, retryCount - 1, callerName);
                }
            }

            return defaultValue;
        }

        /// <summary>
        /// Executes the on context of the provider.
        /// </summary>
        /// <typeparam name="TResult">The type of the result.</typeparam>
        /// <param name="func">The function to evaluate.</param>
        /// <param name="defaultValue">The default value.</param>
        /// <param name="retryCount">The retry count in case of an exception.</param>
        /// <param name="callerName">Name of the caller.</param>
        /// <returns>.</returns>
        private TResult ExecuteOnContext<TResult>(Func<AlarmMgrDataProvider, TResult> func, TResult defaultValue, int retryCount = 2, [CallerMemberName] string callerName = "")
        {
            // The call runs directly when there is no UI context or thread, or when the caller is
            // already on the UI thread. This avoids a Send to its own context.
            if (this.context == null || this.thread == null || (this.thread != null && this.thread.ManagedThreadId == Thread.CurrentThread.ManagedThreadId))
            {
                return this.Execute(func, defaultValue, retryCount, callerName);
            }

            TResult result = defaultValue;
            // Send blocks until the UI thread has run func, so result is set before it is
            // returned.
            this.context.Send(
                obj =>
                {
                    result = this.Execute(func, defaultValue, retryCount, callerName);
                },
                null);

            return result;
        }

        /// <summary>
        /// Cleanups the provider.
        /// </summary>
        protected override void DisposeManaged()
        {
            try
            {
                // CleanupProvider can run from both dispose paths. It does nothing on a second
                // call because alarmProvider is already null.
                this.CleanupProvider();
            }
            catch
            {
            }
        }

        protected override void DisposeUnmanaged()
        {
            try
            {
                this.CleanupProvider();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Cleanups the provider.
        /// </summary>
        protected void CleanupProvider()
        {
            // Pending and future asynchronous fetches see the cancellation and stop before
            // touching the provider.
            if (this.cancellationToken != null)
            {
                this.cancellationToken.Cancel();
            }

            bool locked = false;
            try
            {
                // The provider lock comes first, then the snapshot lock. Other code paths must
                // keep this order to avoid lock-order deadlocks.
                Monitor.Enter(this.providerLock, ref locked);

                if (this.alarmProvider != null)
                {
                    bool snapLocked = false;
                    try
                    {
                        Monitor.Enter(this.snapshotLock, ref snapLocked);
                        // An open snapshot is deleted outright, whatever the reference count,
                        // because the provider is about to be dropped.
                        if (this.processingSnapshotCount > 0)
                        {
                            this.alarmProvider.SFDeleteSnapshot();
                            this.lastSnapActiveAlarmsCount = 0;
                            this.processingSnapshotCount = 0;
                        }
                    }
                    finally
                    {
                        if (snapLocked)
                        {
                            Monitor.Exit(this.snapshotLock);
                        }
                    }

                    // Unsubscribe and uninitialize failures are only logged. The handlers must
                    // still be detached and the field cleared, so the next GetProvider returns
                    // null instead of a half-closed object.
                    try
                    {
                        if (this.isSubscribed)
                        {
                            this.alarmProvider.UnSubscribeAlarm();
                            this.isSubscribed = false;
                        }

                        this.alarmProvider.UnInitializeDummyConsumer();
                    }
                    catch (Exception e)
                    {
                        e.LogToSmc();
                    }

                    this.alarmProvider.GetActiveAlarmsCompleted -= new GetActiveAlarmsCompletedEventHandler(this.OnGetActiveAlarmsCompleted);
                    this.alarmProvider.GetAlarmChangesCompleted -= new GetAlarmChangesCompletedEventHandler(this.OnGetAlarmChangesCompleted);
                    // After this, GetProvider will not recreate the provider while disposal is in
                    // progress.
                    this.alarmProvider = null;
                }
            }
            finally
            {
                if (locked)
                {
                    Monitor.Exit(this.providerLock);
                }
            }
        }

        // Invokes handler of received alarm with the list.
        private void OnGetActiveAlarmsCompleted(object sender, GetAlarmsCompletedEventArgs e)
        {
            // Each asynchronous fetch opens a snapshot before asking the provider. The snapshot is
            // released here when the result arrives, before subscribers see the records.
            this.DeleteSnapshot();
            if (this.ActiveAlarmReceived != null)
            {
                this.ActiveAlarmReceived(sender, e);
            }
        }

        /// <summary>
        /// Handles when alarm changes.
        /// Invokes alarm changed event sequentially
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The event arguments.</param>
        private void OnGetAlarmChangesCompleted(object sender, GetAlarmChangesCompletedEventArgs e)
        {
            // This releases the snapshot opened by GetUpdatedAlarmAsync, in the same way as for
            // active alarms.
            this.DeleteSnapshot();
            if (this.AlarmChanged != null)
            {
                this.AlarmChanged(sender, e);
            }
        }

        /// <summary>
        /// Gets the provider.
        /// </summary>
        private AlarmMgrDataProvider Provider
        {
            get
            {
                return this.GetProvider();
            }
        }

        /// <summary>
        /// Gets the get alarms method.
        /// </summary>
        /// <returns>The get alarms method info.</returns>
        private static MethodInfo GetAlarmsMethod
        {
            get
            {
                // The lookup is tried only once per process. If it fails, getAlarmsMethod stays
                // null and is never looked up again.
                if (!AlarmManagerProxy.isGetAlarmsMethodLookedUp)
                {
                    // The flag is set before the lookup, so a failing lookup is not repeated. The
                    // field has no lock, so two threads may both run the lookup.
                    AlarmManagerProxy.isGetAlarmsMethodLookedUp = true;
                    try
                    {
                        // GetAlarms is looked up as a non-public instance method of
                        // AlarmMgrDataProvider.
                        AlarmManagerProxy.getAlarmsMethod = typeof(AlarmMgrDataProvider).GetMethod(AlarmManagerProxy.GetAlarmsMethodName, BindingFlags.Instance | BindingFlags.NonPublic);
                    }
                    catch (Exception e)
                    {
                        e.LogToSmc();
                    }
                }

                return AlarmManagerProxy.getAlarmsMethod;
            }
        }

        #endregion

        #region NON-UI METHODS

        /// <summary>
        /// Subscribes the specified query.
        /// </summary>
        /// <param name="query">The query.</param>
        /// <param name="clientMode">The client mode.</param>
        /// <param name="minPriority">The minimum priority.</param>
        /// <param name="maxPriority">The maximum priority.</param>
        /// <param name="filterState">The filter state.</param>
        /// <param name="isRetainHidden">If retains hidden.</param>
        /// <returns>
        /// The subscription result.
        /// </returns>
        public bool Subscribe(string query, ClientMode clientMode = ClientMode.Summary, short minPriority = 1, short maxPriority = 999, FilterState filterState = FilterState.All, bool isRetainHidden = false)
        {
            lock (this.subscribeLock)
            {
                // The first call subscribes. Later calls only update the query, and the
                // isRetainHidden value is then ignored.
                if (!this.isSubscribed)
                {
                    Logger.LogTrace(() => "[AlarmManagerProxy] ApplicationName: " + this.applicationName + " subscribe query: " + query + " mode: " + clientMode);
                    if (this.Execute(provider => provider.SubscribeAlarm(0, this.applicationName, query, minPriority, maxPriority, clientMode == ClientMode.Summary ? eQueryType.QT_SUMMARY_ALARM : eQueryType.QT_ALARM_EVENT, eSortFlags.SF_ACCENDING, filterState, isRetainHidden)))
                    {
                        // A filter stored by SetFilter before subscribing is applied now. A locale
                        // ID of 0 is not applied here, although SetFilter accepts it.
                        if (!string.IsNullOrEmpty(this.lastFilter) && this.lastLocaleId > 0)
                        {
                            this.Execute(provider => provider.SFSetFilterA(this.lastFilter, this.lastLocaleId), retryCount: 2, callerName: "Subscribe - SetFilter");
                        }

                        // The subscribed flag is set only after a successful subscription. A
                        // failed attempt is retried by the next call to Subscribe.
                        this.isSubscribed = true;
                        return true;
                    }

                    return false;
                }

                Logger.LogTrace(() => "[AlarmManagerProxy] ApplicationName: " + this.applicationName + " update query: " + query + " mode: " + clientMode);
                return this.UpdateQuery(query, clientMode == ClientMode.Summary, minPriority, maxPriority, filterState);
            }
        }

        /// <summary>
        /// Sets the filter.
        /// </summary>
        /// <param name="filterRules">The filter text.</param>
        /// <param name="localeId">The locale ID.</param>
        /// <returns>
        /// The set filter result.
        /// </returns>
        public bool SetFilter(string filterRules, int localeId)
        {
            Logger.LogTrace(() => $"[AlarmManagerProxy] ApplicationName: {this.applicationName} set filter: {filterRules ?? string.Empty} localeId: {localeId}");
            // An empty filter, or a negative locale, is rejected without changing the stored
            // filter.
            if (string.IsNullOrEmpty(filterRules))
            {
                Logger.LogTrace(() => $"[AlarmManagerProxy] ignore set filter due to filter value is empty.");
                return false;
            }

            if (localeId < 0)
            {
                Logger.LogTrace(() => $"[AlarmManagerProxy] ignore set filter due to invalid locale id.");
                return false;
            }

            lock (this.subscribeLock)
            {
                // The filter is stored even when not subscribed, so Subscribe can apply it later.
                // In that case this method returns false.
                this.lastFilter = filterRules;
                this.lastLocaleId = localeId;
                if (!this.isSubscribed)
                {
                    return false;
                }

                return this.Execute(provider => provider.SFSetFilterA(filterRules, localeId));
            }
        }

        /// <summary>
        /// Returns the current alarm records.
        /// </summary>
        /// <returns>The alarm records.</returns>
        public AlarmRecord[] GetAllAlarms()
        {
            List<AlarmRecord> alarmList = new List<AlarmRecord>();

            uint totalSnapAlarms = 0;
            this.CreateSnapshot(out totalSnapAlarms);
            try
            {
                int percentQuery = 0;
                var alarms = this.GetActiveAlarms(out percentQuery);
                foreach (AlarmRecord alarm in alarms)
                {
                    if (alarm.ar_AlarmID != Guid.Empty)
                    {
                        alarmList.Add(alarm);
                    }
                }
            }
            catch (Exception e)
            {
                e.LogToSmc();
                Func<AlarmMgrDataProvider, AlarmRecord> func = null;
                // Fallback when the reflective bulk read fails. It reads records one by one, by
                // index, up to the snapshot's active-alarm count.
                for (int alarmIndex = 0; alarmIndex < totalSnapAlarms; alarmIndex++)
                {
                    if (func == null)
                    {
                        // The lambda is built once but captures the loop variable. A for-loop
                        // variable is a single shared variable, so each call sees the current
                        // index.
                        func = provider => provider.GetAlarm(alarmIndex);
                    }

                    var record = this.Execute(func, default(AlarmRecord), callerName: "GetAllAlarms - GetAlarm");
                    // Execute returns the default record on failure. Records with an empty alarm
                    // ID are skipped, both here and in the bulk path.
                    if (record.ar_AlarmID != Guid.Empty)
                    {
                        alarmList.Add(record);
                    }
                }
            }

            // The array is taken before the snapshot is released, so the result reflects the
            // snapshot's contents.
            AlarmRecord[] result = alarmList.ToArray();
            // This balances the CreateSnapshot call above, whether or not that call opened a new
            // snapshot.
            this.DeleteSnapshot();
            alarmList.Clear();
            alarmList = null;
            return result;
        }

        /// <summary>
        /// Gets the updated alarm async.
        /// </summary>
        public void GetUpdatedAlarmAsync()
        {
            bool isComplete = false;
            Task.Factory.StartNew(() =>
            {
                // Cancellation is checked before the work is queued, and again on the UI thread,
                // because disposal may happen between the two checks.
                if (this.cancellationToken.Token.IsCancellationRequested)
                {
                    return;
                }

                this.ExecuteOnContext(
                    provider =>
                    {
                        if (this.cancellationToken.Token.IsCancellationRequested)
                        {
                            return false;
                        }

                        uint totalSnapshotCount = 0;
                        // This snapshot is released in OnGetAlarmChangesCompleted. Its
                        // active-alarm count is passed to the provider as the number of records to
                        // fetch.
                        this.CreateSnapshot(out totalSnapshotCount);
                        try
                        {
                            provider.GetAlarmChangesSync((int)totalSnapshotCount);
                        }
                        catch
                        {
                            this.DeleteSnapshot();
                            throw;
                        }
                        return true;
                    },
                    false,
                    0);
            }, 
            this.cancellationToken.Token).ContinueWith(t => isComplete = t.IsCompleted);
        }

        /// <summary>
        /// Gets the active alarm async.
        /// </summary>
        public void GetActiveAlarmAsync()
        {
            bool isComplete = false;
            Task.Factory.StartNew(() => 
            {
                if (this.cancellationToken.Token.IsCancellationRequested)
                {
                    return;
                }

                this.ExecuteOnContext(
                    provider =>
                    {
                        if (this.cancellationToken.Token.IsCancellationRequested)
                        {
                            return false;
                        }

                        uint totalSnapshotCount = 0;
                        // This snapshot is released in OnGetActiveAlarmsCompleted. The same count
                        // is passed as the number of records to fetch.
                        this.CreateSnapshot(out totalSnapshotCount);
                        try
                        {
                            provider.GetActiveAlarmsSync((int)totalSnapshotCount);
                        }
                        catch
                        {
                            this.DeleteSnapshot();
                            throw;
                        }
                        return true;
                    }, 
                    false,
                    0);
            }, 
            this.cancellationToken.Token).ContinueWith(t => isComplete = t.IsCompleted);
        }

        /// <summary>
        /// Gets the changed count.
        /// </summary>
        /// <returns>The alarm changed count from last time.</returns>
        public int GetChangedCount()
        {
            // If the statistics call fails, the result is -1.
            int alarmsChanged = -1;
            this.GetCount(out alarmsChanged);
            return alarmsChanged;
        }

        /// <summary>
        /// Gets the total count.
        /// </summary>
        /// <returns>The total alarm count from current filter.</returns>
        public int GetTotalCount()
        {
            int alarmsChanged = -1;
            return this.GetCount(out alarmsChanged);
        }

        /// <summary>
        /// Gets the alarm counts.
        /// </summary>
        /// <param name="changedCount">The changed count.</param>
        /// <returns>The total alarm count from current filter.</returns>
        public int GetCounts(out int changedCount)
        {
            return this.GetCount(out changedCount);
        }

        #endregion

        #region USER INTERFACE METHODS

        /// <summary>
        /// Acknowledges the selected alarms.
        /// </summary>
        /// <param name="selectedAlarmsId">The selected alarms unique identifier.</param>
        /// <param name="comment">The user ack comment.</param>
        /// <param name="operatorName">Name of the operator.</param>
        /// <param name="operatorNode">The operator node.</param>
        /// <param name="operatorDomain">The operator domain.</param>
        /// <param name="operatorFullName">The operator full name.</param>
        /// <returns>
        /// Successful Operation Flag.
        /// </returns>
        public bool AckSelectedAlarms(string[] selectedAlarmsId, string comment, string operatorName, string operatorNode, string operatorDomain, string operatorFullName)
        {
            // A null or empty selection returns false without opening a snapshot or raising
            // AckAlarmFinished.
            if (selectedAlarmsId == null || selectedAlarmsId.Length <= 0)
            {
                return false;
            }

            uint totalSnapshot = 0;
            // The snapshot is held for the whole acknowledge loop and released before the event is
            // raised.
            this.CreateSnapshot(out totalSnapshot);

            var ackSuccessList = new List<Guid>();
            var isAnyAcked = this.Execute(
                provider =>
                {
                    bool result = false;
                    // Each ID is handled on its own. Unparsable IDs and failures on one alarm are
                    // logged and do not stop the others.
                    foreach (string strGuid in selectedAlarmsId)
                    {
                        Guid selectedAlarmGuid;
                        if (Guid.TryParse(strGuid, out selectedAlarmGuid))
                        {
                            try
                            {
                                var isAcked = provider.AlarmAckByGUID(selectedAlarmGuid, comment, operatorName, operatorNode, operatorDomain, operatorFullName);
                                // The overall result is true if at least one alarm was
                                // acknowledged.
                                result |= isAcked;
                                if (isAcked)
                                {
                                    ackSuccessList.Add(selectedAlarmGuid);
                                }
                            }
                            catch (Exception ex)
                            {
                                Logger.LogWarning(() => "[AlarmManagerProxy] AckSelectedAlarms: failed to ack alarm with ID: [" + strGuid + "]. Message: " + ex.Message);
                                Logger.LogTrace(() => ex.StackTrace, ex);
                            }
                        }
                        else
                        {
                            Logger.LogWarning(() => "[AlarmManagerProxy] AckSelectedAlarms: Cannot parse string: [" + strGuid + "] into GUID.");
                        }
                    }

                    return result;
                },
                retryCount: 2);

            this.DeleteSnapshot();
            // The event reports only the IDs that were acknowledged. It is raised even when none
            // were, with an empty array.
            if (this.AckAlarmFinished != null)
            {
                AckAlarmEventArgs ackAlarmArgs = new AckAlarmEventArgs()
                                                     {
                                                         GuidArray = ackSuccessList.ToArray(),
                                                         Comment = comment,
                                                         OperatorDomain = operatorDomain,
                                                         OperatorFullName = operatorFullName,
                                                         OperatorName = operatorName,
                                                         OperatorNode = operatorNode
                                                     };
                this.AckAlarmFinished(this, ackAlarmArgs);    
            }

            ackSuccessList.Clear();
            ackSuccessList = null;
            return isAnyAcked;
        }

        #endregion
    }
}
