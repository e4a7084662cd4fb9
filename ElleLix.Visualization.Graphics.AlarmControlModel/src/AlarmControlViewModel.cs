namespace ElleLix.Visualization.Graphics.AlarmControlModel
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using System.Globalization;
    using System.Linq;
    using System.Runtime.CompilerServices;
    using System.Threading;
    using AlarmMgrDataProviderCOM;
    using ElleLix.Visualization.Graphics.MAContractsLib;
    using ElleLix.Visualization.Graphics.MAContractsLib.Contracts.ServicesContracts;
    using static ElleLix.Visualization.Graphics.MAContractsLib.Extensions;
    using Diagnostics;
    using DateTime = System.DateTime;

    /// <summary>
    /// AlarmControlViewModel for AlarmControl
    /// </summary>
    [SuppressMessage(
        "Microsoft.Naming",
        "CA1724:TypeNamesShouldNotMatchNamespaces",
        Justification = "Accept VM suffix and for avoid confusion")]
    internal class AlarmControlViewModel
        : AlarmControlViewModelBase, IAlarmControlViewModel
    {
        #region Class Constants

        private const string ShelveFilterString = "SHELVE";

        #endregion

        #region Data Members

        private AlarmProxy proxy;
        private List<AlarmData> alarmRecords;
        private readonly object timerLock = new object();
        private readonly object subscribeLock = new object();
        private readonly object getAlarmsLock = new object();
        private int checkPeriod = 1000;
        private bool isSubscribed = false;
        private bool isGettingAlarms = false;
        private bool isForceGetAllAlarms = false;
        private Timer timer = null;
        private string query;
        private ClientMode clientMode;
        private bool isRetainHidden = true;
        private short minPriority = 1;
        private short maxPriority = 999;
        private FilterState filterState = FilterState.None;
        private string filter = string.Empty;
        private int localeId;

        private InitialConfig? initConfig;

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="AlarmControlViewModel"/> class.
        /// </summary>
        /// <param name="uiContext">syncContext</param>
        /// <param name="uiThread">uiThread</param>
        /// <param name="createNewThreadIfNotSet">create new thread if not set</param>
        public AlarmControlViewModel(
            SynchronizationContext uiContext = null,
            Thread uiThread = null,
            bool createNewThreadIfNotSet = false)
            : base(uiContext ?? SynchronizationContext.Current, uiThread ?? Thread.CurrentThread, false)
        {
            // A dedicated thread and context are created only on request, and only when the caller
            // did not supply both.
            if (createNewThreadIfNotSet)
            {
                if ((uiContext == null) || (uiThread == null))
                {
                    this.CreateThreadAndSyncContext();
                    uiContext = this.SyncContext;
                    uiThread = this.SyncThread;
                }
            }

            this.RegisterDomainUnloadAutoDispose();

            this.localeId = CultureInfo.CurrentCulture.LCID;
            // The proxy is given the view model's own context and thread, so its events come back
            // on that context. This is where the get-alarms lock is exited.
            this.proxy = new AlarmProxy(this.SyncContext, this.SyncThread);
            this.proxy.AlarmChanged += this.ProxyAlarmChanged;
            this.proxy.ActiveAlarmReceived += this.ProxyActiveAlarmReceived;
            this.proxy.AckAlarmFinished += this.ProxyAckAlarmFinished;

            this.alarmRecords = new List<AlarmData>();

            // The timer is one-shot. OnTimerTick re-arms it after each run.
            this.timer = new Timer(this.OnTimerTick, null, this.checkPeriod, Timeout.Infinite);

            Logger.LogTrace(
                () => "[AlarmControlViewModel] ViewModel instance created on thread id: " +
                Thread.CurrentThread.ManagedThreadId);
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets or sets Query string
        /// </summary>
        public string Query
        {
            get
            {
                return this.query;
            }

            set
            {
                // Null and empty count as the same query, and case is ignored, so those changes do
                // not trigger a resubscribe.
                var oldValue = string.IsNullOrEmpty(this.query) ? string.Empty : this.query;
                var newValue = string.IsNullOrEmpty(value) ? string.Empty : value;
                if (string.Equals(oldValue, newValue, StringComparison.CurrentCultureIgnoreCase))
                {
                    return;
                }

                this.query = value;
                this.ChangeQueryAsync();

                this.OnPropertyChanged("Query");
            }
        }

        /// <summary>
        /// Gets or sets ClientMode
        /// </summary>
        public ClientMode ClientMode
        {
            get
            {
                return this.clientMode;
            }

            set
            {
                if (this.clientMode == value)
                {
                    return;
                }

                this.clientMode = value;

                // the effect of clientMode changed should be same as query changed.
                // reason: the proxy needs clientMode and query to get the right records
                this.ChangeQueryAsync();

                this.OnPropertyChanged("ClientMode");
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether left retained alarms in the list
        /// </summary>
        public bool IsRetainHidden
        {
            get
            {
                return this.isRetainHidden;
            }

            set
            {
                if (this.isRetainHidden == value)
                {
                    return;
                }

                this.isRetainHidden = value;
                this.ChangeQueryAsync();

                this.OnPropertyChanged("IsRetainHidden");
            }
        }

        /// <summary>
        /// Gets or sets low priority range.
        /// </summary>
        public short MinPriority
        {
            get
            {
                return this.minPriority;
            }

            set
            {
                if (this.minPriority == value)
                {
                    return;
                }

                this.minPriority = value;
                this.ChangeQueryAsync();

                this.OnPropertyChanged("MinPriority");
            }
        }

        /// <summary>
        /// Gets or sets higher priority range
        /// </summary>
        public short MaxPriority
        {
            get
            {
                return this.maxPriority;
            }

            set
            {
                if (this.maxPriority == value)
                {
                    return;
                }

                this.maxPriority = value;
                this.ChangeQueryAsync();

                this.OnPropertyChanged("MaxPriority");
            }
        }

        /// <summary>
        /// Gets or sets Filter condition
        /// </summary>
        public string Filter
        {
            get
            {
                return this.filter;
            }

            set
            {
                if (string.Equals(this.filter, value, StringComparison.CurrentCultureIgnoreCase))
                {
                    return;
                }

                this.filter = value;
                this.SetFilterAsync();

                this.OnPropertyChanged("Filter");
            }
        }

        /// <summary>
        /// Gets or sets LocaleId: set by client when Contract Service started.
        /// </summary>
        public int LocaleId
        {
            get
            {
                return this.localeId;
            }

            set
            {
                if (this.localeId == value)
                {
                    return;
                }

                this.localeId = value;
                this.SetFilterAsync();

                this.OnPropertyChanged("LocaleId");
            }
        }

        /// <summary>
        /// Gets InitConfig: used for updates activation time.
        /// WARNING: make sure always return the latest configuration
        /// </summary>
        public InitialConfig InitConfig
        {
            // The settings are read from the fields, so later property changes show up. Only the
            // alarm group config path, which no field holds, comes from the config InitializeSettings stored.
            get
            {
                return new InitialConfig()
                {
                    ClientMode = this.clientMode,
                    Filter = this.filter,
                    Query = this.query,
                    MinPriority = this.minPriority,
                    MaxPriority = this.maxPriority,
                    LocaleId = this.localeId,
                    IsRetainHidden = this.isRetainHidden,
                    AlarmGroupConfigPath = this.initConfig.HasValue ? this.initConfig.Value.AlarmGroupConfigPath : null
                };
            }
        }

        #endregion

        #region Private Properties

        /// <summary>
        /// Gets a value indicating whether list index as id.
        /// </summary>
        private bool IsUseListIndexAsId
        {
            get
            {
                return this.clientMode == (ClientMode)ClientModeType.VirtualGrid;
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Use config to initialize settings.
        /// </summary>
        /// <param name="config">initial config parameters.</param>
        /// <remarks>
        /// In this function, need to initialize local configuration parameters, and try to subscribe alarm DCOM service.
        /// </remarks>
        public void InitializeSettings(InitialConfig config)
        {
          {
                // The fields are set directly instead of through the properties, so no resubscribe
                // or PropertyChanged fires while initializing.
                this.clientMode = config.ClientMode;
                this.localeId = config.LocaleId;
                this.minPriority = config.MinPriority;
                this.maxPriority = config.MaxPriority;
                this.isRetainHidden = config.IsRetainHidden;

                this.initConfig = config;

                string resolvedQuery = config.Query;
                string resolvedFilter = config.Filter;

                // before subscribe, we need resolve the query field:
                // Query is an resource ID, we need get query string and filter condition from XML.
                if (QueryAndFilterHelper.ResolveQueryAndFilter(
                    ref resolvedQuery,
                    ref resolvedFilter,
                    config.AlarmGroupConfigPath))
                {
                    this.query = resolvedQuery;
                    this.filter = resolvedFilter;

                    Logger.LogInfo(
                        () => string.Format(
                            CultureInfo.CurrentCulture,
                            "[AlarmControlViewModel] Resolved Alarm Query from [{0}] into [{1}] and Filter from [{2}] into [{3}].",
                            config.Query ?? "NULL",
                            resolvedQuery ?? "NULL",
                            config.Filter ?? "NULL",
                            resolvedFilter ?? "NULL"));
                }
                else
                {
                    this.query = config.Query;
                    this.filter = config.Filter;
                }

                // The shelve state must be derived from the resolved filter before the Subscribe
                // call below reads filterState.
                this.CheckAndUpdateFilterShelveState();

                // Use async method to avoid block caller.
                this.ExecuteAsync(
                    () =>
                    {
                        lock (this.subscribeLock)
                        {
                            // Returns early if a subscription was already confirmed. The
                            // continuation still requests the active alarms.
                            if (this.isSubscribed)
                            {
                                return false;
                            }
                        }

                        bool result = false;
                        if (this.proxy != null)
                        {
                            try
                            {
                                result = this.proxy.SetFilter(this.filter, this.localeId);

                                // The subscribe always runs, and the result is true if either the
                                // filter call or the subscribe call succeeded.
                                result |= this.proxy.Subscribe(this.query, this.clientMode, this.minPriority, this.maxPriority, this.filterState, this.isRetainHidden);

                                if (!result)
                                {
                                    Logger.LogInfo(() => "[AlarmControlViewModel] Subscribe failed during initializing.");
                                }
                            }
                            catch (Exception ex)
                            {
                                ex.LogToSmc("InitializeSettings");
                            }
                        }

                        return result;
                    }).ContinueWith(
                        (c) =>
                        {
                            this.GetAllActiveAlarmsAsync(false);
                        });
            }
        }

        /// <summary>
        /// Subscribe AlarmDataProvider.
        /// NOTE: For cfgapp, will call the same as change query.
        /// </summary>
        public void Subscribe()
        {
            this.ChangeQueryAsync();
        }

        /// <summary>
        /// Acknowledge selected alarms with comment and operator information.
        /// </summary>
        /// <param name="selectedAlarmsId">Ids of to be ACKed alarms.</param>
        /// <param name="comment">User input comment.</param>
        /// <param name="operatorName">Operator name.</param>
        /// <param name="operatorNode">Operator node.</param>
        /// <param name="operatorDomain">Operator domain.</param>
        /// <param name="operatorFullName">Operator's full name, displayed in audit.</param>
        public void AckSelectedAlarms(string[] selectedAlarmsId, string comment, string operatorName, string operatorNode, string operatorDomain, string operatorFullName)
        {
            this.AckSelectedAlarmsAsync(selectedAlarmsId, comment, operatorName, operatorNode, operatorDomain, operatorFullName);
        }

        /// <summary>
        /// Applies the changes to the local alarm records and announces them to the model.
        /// </summary>
        /// <param name="isUseListIndexAsId">if set to <c>true</c> use index for id.</param>
        /// <param name="changes">The items changed</param>
        /// <returns>The count of alarm records after the update.</returns>
        internal int OnAlarmCollectionChanged(bool isUseListIndexAsId, params CollectionChangedItem<AlarmData>[] changes)
        {
            lock (this.alarmLock)
            {
                try
                {
                    // The local list is updated before the model is notified, so the count
                    // returned below and the index-based IDs reflect these changes.
                    this.alarmRecords.UpdateCollection(changes);

                    if (changes != null && changes.Length > 0)
                    {
                        var modelChanges = changes.Select(
                            c =>
                            {
                                var modelData = new AlarmModelData();
                                modelData.SetFromAlarmData(c.Item);
                                return new CollectionChangedItem<AlarmModelData>(modelData, c.Operation, c.Index);
                            });

                        this.AnnounceModelCollectionChanged(true, false, isUseListIndexAsId, modelChanges.ToArray());
                    }
                }
                catch (NotSupportedException ex)
                {
                    Logger.LogWarning(
                        () => "[AlarmControlViewModel] Please register Alarms collection synchronization support by calling \"ViewModel.Alarms.EnableCollectionSynchronization()\" on UI thread. Message: " + ex.Message);
                    ex.LogToSmc("OnAlarmCollectionChanged", false);
                }

                // Index IDs are renumbered after every change, so deletes and resets leave the IDs
                // contiguous from 0.
                if (isUseListIndexAsId)
                {
                    for (int index = 0; index < this.alarmRecords.Count; index++)
                    {
                        this.alarmRecords[index].CustomizedId = index.ToString(CultureInfo.CurrentCulture);
                    }
                }

                return this.alarmRecords.Count;
            }
        }

        #endregion

        #region Protected Methods

        /// <inheritdoc/>
        protected override void DisposeManaged()
        {
            // The timer is stopped under the same lock that OnTimerTick uses to re-arm it, so a
            // tick that is running cannot restart it afterwards.
            lock (this.timerLock)
            {
                if (this.timer != null)
                {
                    try
                    {
                        this.timer.Change(Timeout.Infinite, Timeout.Infinite);
                        this.timer.Dispose();
                    }
                    catch
                    {
                        // ignore error during disposing timer
                    }

                    this.timer = null;
                }
            }

            // stop all operations in isolated domain to avoid exception
            try
            {
                this.CancelOperations();
            }
            catch
            {
                // ignore error during cancel operations in domain
            }

            if (this.proxy != null)
            {
                try
                {
                    // The proxy is disposed before its handlers are removed. AckAlarmFinished
                    // stays attached.
                    this.proxy.Dispose();

                    this.proxy.AlarmChanged -= this.ProxyAlarmChanged;
                    this.proxy.ActiveAlarmReceived -= this.ProxyActiveAlarmReceived;

                    Logger.LogTrace(
                        () => "[AlarmControlViewModel] ViewModel instance disposed on thread id: " +
                        Thread.CurrentThread.ManagedThreadId);
                }
                catch
                {
                    // ignore errors during disposing proxy
                }
            }

            if (this.alarmRecords != null)
            {
                try
                {
                    foreach (var alarmRecord in this.alarmRecords)
                    {
                        try
                        {
                            alarmRecord.Dispose();
                        }
                        catch
                        {
                            // ignore errors during dispose alarm records
                        }
                    }
                }
                catch
                {
                    // ignore errors during clear these records
                }

                this.alarmRecords.Clear();
                this.alarmRecords = null;
            }

            base.DisposeManaged();
        }

        /// <summary>
        /// Changes the query asynchronize.
        /// </summary>
        private void ChangeQueryAsync()
        {
            // clear subscribe flag to make sure retry if change query failed in this try.
            lock (this.subscribeLock)
            {
                this.isSubscribed = false;
            }

            // Always get all records because there are some clients depends on add event.
            this.ClearAllAlarms();
            this.ExecuteAsync(
                () =>
                {
                    if (this.proxy != null)
                    {
                        bool result = false;
                        try
                        {
                            // The fields are read when the task runs, not when it is queued, so
                            // property changes made in between are included.
                            result = this.proxy.Subscribe(this.query, this.clientMode, this.minPriority, this.maxPriority, this.filterState, this.isRetainHidden);
                        }
                        catch (Exception ex)
                        {
                            ex.LogToSmc("ChangeQueryAsync");
                        }

                        return result;
                    }

                    return false;
                }).ContinueWith(
                    (c) =>
                    {
                        this.GetAllActiveAlarmsAsync(false);
                    });
        }

        /// <summary>
        /// Set filter string to DCOM service asynchronous.
        /// </summary>
        private void SetFilterAsync()
        {
            bool isAlreadySubscribed = false;

            // The shelve state is computed on the caller's thread before the task is queued, so
            // the continuation knows whether a resubscribe is needed.
            bool isFilterStateUpdated = this.CheckAndUpdateFilterShelveState();

            this.ExecuteAsync(
                () =>
                {
                    bool result = false;

                    // check whether elements already subscribed.
                    lock (this.subscribeLock)
                    {
                        // When already subscribed, the list is cleared and the flag reset. A full
                        // refresh then repopulates the list under the new filter.
                        if (this.isSubscribed)
                        {
                            this.ClearAllAlarms();
                            this.isSubscribed = false;
                            isAlreadySubscribed = true;
                        }
                    }

                    if (this.proxy != null)
                    {
                        try
                        {
                            result = this.proxy.SetFilter(this.filter, this.localeId);
                        }
                        catch (Exception ex)
                        {
                            ex.LogToSmc("SetFilterAsync");
                        }
                    }

                    return result;
                }).ContinueWith(
                    (c) =>
                    {
                        // if subscribe state changed - which means shelve filter state changed,
                        // need change query during set filter
                        if (isFilterStateUpdated)
                        {
                            this.ChangeQueryAsync();
                            return;
                        }

                        if (isAlreadySubscribed)
                        {
                            // async get all today records.
                            this.GetAllActiveAlarmsAsync(false);
                        }
                    });
        }

        /// <summary>
        /// Gets all active records.
        /// </summary>
        /// <param name="ignoreFlag">Ignore getting alarms flag.</param>
        /// <param name="onGetAllAlarmsFinished">The callback of get all alarms finished.</param>
        private void GetAllAlarmsAsync(bool ignoreFlag, Action<bool> onGetAllAlarmsFinished)
        {
            var isUseListIndexAsId = this.IsUseListIndexAsId;

            this.ExecuteAsync(
                () =>
                {
                    AlarmRecord[] almRecords = new AlarmRecord[] { };

                    // The lock is only probed here, not waited for. When it is busy or a fetch is
                    // already running, an empty array is returned, and the continuation then
                    // announces an empty result.
                    if (Monitor.TryEnter(this.getAlarmsLock, 0))
                    {
                        if (this.proxy != null)
                        {
                            // ignoreFlag lets a retry run even while isGettingAlarms is still set
                            // from a failed asynchronous request.
                            if (ignoreFlag || (!this.isGettingAlarms))
                            {
                                this.isGettingAlarms = true;
                                try
                                {
                                    almRecords = this.proxy.GetAllAlarms();
                                }
                                catch (Exception ex)
                                {
                                    ex.LogToSmc("GetAllAlarmsAsync");
                                }

                                // The lock is entered and exited within this one delegate, so the
                                // exit here runs on the same thread that entered.
                                this.isGettingAlarms = false;
                            }
                        }

                        this.TryExitGetAlarmsLock(false, "GetAllAlarmsAsync");
                    }

                    return almRecords;
                },
                new AlarmRecord[] { }, true).ContinueWith(
                    (c) =>
                    {
                        var getAlarmSuccess = HandleContinue(c, "GetAllAlarmsAsync");
                        if (getAlarmSuccess)
                        {
                            // The client mode is sampled before the fetch. If it changed while the
                            // fetch ran, the records were numbered for the wrong ID scheme, so
                            // they are dropped.
                            if (isUseListIndexAsId != this.IsUseListIndexAsId)
                            {
                                Logger.LogTrace(() => "[AlarmControlViewModel] Client Mode changed during try to get all alarms. Ingore received alarm results.");
                            }
                            else
                            {
                                this.UpdateAlarmsToModel(c.Result, isUseListIndexAsId);
                            }
                        }

                        // This is used for ensure subscription is completed if enter into this callback.
                        try
                        {
                            // The callback runs whether or not the fetch succeeded.
                            // ProxyActiveAlarmReceived relies on this to mark the subscription as
                            // done.
                            if (onGetAllAlarmsFinished != null)
                            {
                                onGetAllAlarmsFinished(getAlarmSuccess);
                            }
                        }
                        catch (Exception ex)
                        {
                            ex.LogToSmc("GetAllAlarmsAsync");
                        }
                    });
        }

        /// <summary>
        /// Gets all active alarms as synchronous.
        /// </summary>
        /// <param name="ignoreFlag">Ignore getting alarms flag.</param>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "Intended")]
        private void GetAllActiveAlarmsAsync(bool ignoreFlag)
        {
            this.ExecuteOnContext(
                () =>
                {
                    // On success the get-alarms lock stays held and isGettingAlarms stays true
                    // until ProxyActiveAlarmReceived releases both. That is why this path returns
                    // without exiting. Every other path releases the lock right away.
                    if (Monitor.TryEnter(this.getAlarmsLock, 0))
                    {
                        if (ignoreFlag || (!this.isGettingAlarms))
                        {
                            if (this.proxy != null)
                            {
                                this.isGettingAlarms = true;
                                // The result arrives later through the ActiveAlarmReceived event,
                                // and that handler is what releases the lock.
                                this.proxy.GetActiveAlarmAsync();
                                return;
                            }
                        }

                        this.TryExitGetAlarmsLock(false, "GetAllActiveAlarmsAsync");
                    }
                },
                null,
                false,
                "GetAllActiveAlarmsAsync");
        }

        /// <summary>
        /// Gets changed alarms as synchronous.
        /// </summary>
        private void GetChangedAlarmsAsync()
        {
            this.ExecuteOnContext(
                () =>
                {
                    // Same pattern as GetAllActiveAlarmsAsync: when a request is issued, the lock
                    // and flag are released later by ProxyAlarmChanged. When the lock is not
                    // taken, nothing is requested and nothing is released.
                    if (Monitor.TryEnter(this.getAlarmsLock, 0))
                    {
                        if ((!this.isGettingAlarms) && (this.proxy != null))
                        {
                            this.isGettingAlarms = true;
                            this.proxy.GetUpdatedAlarmAsync();
                        }
                        else
                        {
                            this.TryExitGetAlarmsLock(false, "GetChangedAlarmsAsync");
                        }
                    }
                },
                null,
                false,
                "GetChangedAlarmsAsync");
        }

        /// <summary>
        /// Updates alarms to model layer.
        /// </summary>
        /// <param name="records">the records</param>
        /// <param name="isUseListIndexAsId">If is use list index as identifier</param>
        [SuppressMessage("Microsoft.Performance", "CA1821:RemoveEmptyFinalizers", Justification = "Base class implementation")]
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "catch ComExceptions in extensions")]
        private void UpdateAlarmsToModel(AlarmRecord[] records, bool isUseListIndexAsId)
        {
            var changedItems = this.alarmRecords.GetChangedItems(GetAlarmsDataFromAlarmsRecord(records, isUseListIndexAsId));
            this.AnnounceCollectionChanged(isUseListIndexAsId, changedItems);
        }

       /// <summary>
        /// Gets the alarms data from com records.
        /// </summary>
        /// <param name="records">com alarm records</param>
        /// <param name="isUseListIndexAsId">if customized id should be list index</param>
        /// <returns>converted AlarmData list</returns>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "catch ComExceptions in extensions")]
        private static AlarmData[] GetAlarmsDataFromAlarmsRecord(IEnumerable<AlarmRecord> records, bool isUseListIndexAsId)
        {
            int i = 0;

            var newRecords = new List<AlarmData>();
            foreach (var record in records)
            {
                if (record.IsValidRecord())
                {
                    var alarmData = record.GenerateAlarmData();
                    if (isUseListIndexAsId)
                    {
                        alarmData.CustomizedId = i.ToString(CultureInfo.CurrentCulture);
                    }

                    newRecords.Add(alarmData);

                    i++;
                }
            }

            var returnValue = newRecords.ToArray();
            newRecords.Clear();
            newRecords = null;

            return returnValue;
        }

        /// <summary>
        /// Handle the event when any record in subscribed alarm changed.
        /// </summary>
        /// <param name="sender">the object send it.</param>
        /// <param name="e">GetAlarmChangesCompletedEventArgs</param>
        [SuppressMessage("Microsoft.Usage", "CA1806:DoNotIgnoreMethodResults", Justification = "Not important if fails")]
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "Just log once")]
        private void ProxyAlarmChanged(object sender, GetAlarmChangesCompletedEventArgs e)
        {
            // always set this flag as false, either canceled or error or not.
            if (e.Cancelled)
            {
                this.TryExitGetAlarmLockAndResetFlag(true, "ProxyAlarmChanged");

                // canceled means getting the updated alarms - still has client need process
                return;
            }

            if (e.Error != null)
            {
                if (e.Error is ApplicationException)
                {
                    Logger.LogTrace(() => "[AlarmControlViewModel] ProxyAlarmChanged got message: " + e.Error.Message);
                }
                else
                {
                    e.Error.LogToSmc("ProxyAlarmChanged", false);
                }

                this.TryExitGetAlarmsLock(true, "ProxyAlarmChanged");

                // Just try get all active alarms again if error of ProxyAlarmChanged
                this.GetAllActiveAlarmsAsync(true);
            }
            else
            {
                // Alarm records present: the lock is released first, then each record becomes an
                // add, change or delete against the local list.
                if (null != e.almRec && e.almRec.Length > 0)
                {
                    // always set this flag as false, either canceled or error or not.
                    this.TryExitGetAlarmLockAndResetFlag(true, "ProxyAlarmChanged");

                    var isUseListIndexAsId = this.IsUseListIndexAsId;

                    var collectionChangedItems = this.GetCollectionChangedItems(e.almRec, e.alarmChanges, isUseListIndexAsId);

                    this.AnnounceCollectionChanged(isUseListIndexAsId, collectionChangedItems);
                }
                else if (null == e.almRec && null == e.alarmChanges && e.percentQuery > 0)
                {
                    this.TryExitGetAlarmLockAndResetFlag(true, "ProxyAlarmChanged");

                    // Series of events indicating loading progress, no change? Don't ask, just ignore!
                    return;
                }
                else
                {
                    // An empty result that is not progress is treated like an error: the lock is
                    // released and a full refresh is requested with ignoreFlag set.
                    this.TryExitGetAlarmsLock(true, "ProxyAlarmChanged");

                    // Just try get all active alarms again if error of ProxyAlarmChanged
                    this.GetAllActiveAlarmsAsync(true);
                }
            }
        }

        /// <summary>
        /// Handle the event when the active alarm record is received.
        /// </summary>
        /// <param name="sender">the object send it.</param>
        /// <param name="e">the event args.</param>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "Keep process")]
        private void ProxyActiveAlarmReceived(object sender, GetAlarmsCompletedEventArgs e)
        {
            // always set this flag as false, either canceled or error or not.
            if (e.Cancelled)
            {
                this.TryExitGetAlarmLockAndResetFlag(true, "ProxyActiveAlarmReceived");

                // Cancel will be triggered during UnsubscribeAll, so it is not updated in Subscribed.
                // The canceled one means the update alarm, do not need update subscribed state.
                // Also the success process will change the subscribed state.
                return;
            }

            // A successful active-alarm result is what sets isSubscribed. That flag gates the
            // polling in OnTimerTick.
            if (e.almRec != null && e.Error == null)
            {
                lock (this.subscribeLock)
                {
                    this.isSubscribed = true;
                }

                this.TryExitGetAlarmLockAndResetFlag(true, "ProxyActiveAlarmReceived");

                this.UpdateAlarmsToModel(e.almRec, this.IsUseListIndexAsId);
            }
            else
            {
                this.TryExitGetAlarmsLock(true, "ProxyActiveAlarmReceived");

                if (e.Error != null)
                {
                    e.Error.LogToSmc("ProxyActiveAlarmReceived");

                    // Event query failed, try get alarms
                    this.GetAllAlarmsAsync(true, (result) =>
                    {
                        lock (this.subscribeLock)
                        {
                            this.isSubscribed = true;
                        }
                    });
                }
                else
                {
                    Logger.LogTrace(() => "[AlarmControlViewModel] Get Active Alarms failed. Will try again.");

                    this.GetAllActiveAlarmsAsync(true);
                }
            }
        }

        /// <summary>
        /// Handle event when ACK alarm finished.
        /// </summary>
        /// <param name="sender">the object send it.</param>
        /// <param name="e">the event args.</param>
        private void ProxyAckAlarmFinished(object sender, AckAlarmEventArgs e)
        {
            this.isForceGetAllAlarms = true;
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Gets the collection changed items.
        /// </summary>
        /// <param name="records">records of alarm</param>
        /// <param name="changeInfo">changeInfo of alarm</param>
        /// <param name="isUseListIndexAsId">If is use list index as identifier</param>
        /// <returns>changed items</returns>
        private CollectionChangedItem<AlarmData>[] GetCollectionChangedItems(AlarmRecord[] records, AlmTRANSITION[] changeInfo, bool isUseListIndexAsId)
        {
            var collectionChangedItems = new List<CollectionChangedItem<AlarmData>>();

            lock (this.alarmLock)
            {
                for (int i = 0; i < records.Length; i++)
                {
                    if (records[i].IsValidRecord())
                    {
                        var alarmData = records[i].GenerateAlarmData();

                        var foundIndex = 0;

                        // In VirtualGrid mode each record is appended after the current list, and
                        // its position becomes its ID. For example, with 5 records held, the third
                        // new one (i = 2) gets ID "7". Records are never looked up, so they are
                        // always added.
                        if (isUseListIndexAsId)
                        {
                            foundIndex = this.alarmRecords.Count + i;
                            alarmData.CustomizedId = foundIndex.ToString(CultureInfo.CurrentCulture);
                        }
                        else
                        {
                            foundIndex = this.FindAlarm(alarmData);
                        }

                        if (!isUseListIndexAsId && foundIndex >= 0)
                        {
                            // A record that is already held is deleted by default and kept as a
                            // change only when it transitions to active.
                            var operationType = CollectionChangedType.Delete;

                            // switching from xx to active. Change.
                            if ((null != changeInfo) && (changeInfo.Length > i) && (changeInfo[i] == AlmTRANSITION.ALM_TR_TO_ACTIVE))
                            {
                                operationType = CollectionChangedType.Change;
                            }

                            collectionChangedItems.Add(new CollectionChangedItem<AlarmData>(alarmData, operationType, foundIndex));
                        }
                        else
                        {
                            // add if not found
                            collectionChangedItems.Add(new CollectionChangedItem<AlarmData>(alarmData, CollectionChangedType.Add, 0));
                        }
                    }
                }
            }

            var returnValue = collectionChangedItems.ToArray();
            collectionChangedItems.Clear();
            collectionChangedItems = null;

            return returnValue;
        }

        /// <summary>
        /// Find alarm in alarmRecords.
        /// NOTE: this does not combine with AlarmData.Equals() because not all attributes should be same for different operations.
        /// </summary>
        /// <param name="data">the alarmdata.</param>
        /// <returns>the index.</returns>
        private int FindAlarm(AlarmData data)
        {
            if (data == null)
            {
                return -1;
            }

            // NOTE: We only compare AlarmID since there is no way to confirm that there can't be construct same 
            // alarm record if compare other properties. In ProxyAlarmChange scenario we have make sure the site and id 
            // are correct - although we copy only id (AlarmID=sietId,AlarmId).
            // There will not be duplicated because have site id differs.
            for (int index = 0; index < this.alarmRecords.Count; index++)
            {
                // Matching is by AlarmID only. The first match wins, so duplicate IDs in the list
                // would all resolve to the same index.
                if (this.alarmRecords[index].AlarmID == data.AlarmID)
                {
                    return index;
                }
            }

            return -1;
        }

        /// <summary>
        /// Announces the collection changed
        /// </summary>
        /// <param name="isUseListIndexAsId">if set to <c>true</c> use index for id.</param>
        /// <param name="changes">The items changed</param>
        private void AnnounceCollectionChanged(bool isUseListIndexAsId, params CollectionChangedItem<AlarmData>[] changes)
        {
            this.OnAlarmCollectionChanged(isUseListIndexAsId, changes);
        }

        /// <summary>
        /// Clears the alarms and announce that.
        /// </summary>
        private void ClearAllAlarms()
        {
            lock (this.alarmLock)
            {
                // The count is only checked under the lock. The reset itself goes through
                // OnAlarmCollectionChanged, which takes the lock again.
                if ((this.alarmRecords == null) || (this.alarmRecords.Count <= 0))
                {
                    // do not need remove because there are not items.
                    return;
                }
            }

            // A single Reset item clears the whole list. The AlarmData passed with it is only a
            // placeholder.
            this.AnnounceCollectionChanged(
                this.IsUseListIndexAsId,
                new CollectionChangedItem<AlarmData>(new AlarmData(), CollectionChangedType.Reset, 0));
        }

        /// <summary>
        /// Try exit get alarms lock in caller thread or context.
        /// </summary>
        /// <param name="isExecuteOnContext">Execute on synchronization context or not.</param>
        /// <param name="callerName">the caller name.</param>
        private void TryExitGetAlarmsLock(bool isExecuteOnContext = false, [CallerMemberName] string callerName = "")
        {
            try
            {
                if (isExecuteOnContext)
                {
                    this.ExecuteOnContext(
                        () =>
                        {
                            // Monitor.Exit must run on the thread that entered. The held lock was
                            // taken inside ExecuteOnContext, so the exit is posted back to the
                            // same context. A thread mismatch throws, and that exception is logged
                            // below instead of propagating.
                            Monitor.Exit(this.getAlarmsLock);
                        },
                        null,
                        false,
                        "TryExitGetAlarmsLock");
                }
                else
                {
                    Monitor.Exit(this.getAlarmsLock);
                }
            }
            catch (Exception ex)
            {
                ex.LogToSmc(callerName, false);
            }
        }

        /// <summary>
        /// Try exit get alarm lock in caller thread or context, and reset flag.
        /// </summary>
        /// <param name="isExecuteOnContext">Execute on synchronization context or not.</param>
        /// <param name="callerName">the caller name.</param>
        private void TryExitGetAlarmLockAndResetFlag(bool isExecuteOnContext = false, [CallerMemberName] string callerName = "")
        {
            // The flag is cleared before the lock is exited, so the next holder of the lock never
            // sees a stale true.
            this.isGettingAlarms = false;

            try
            {
                if (isExecuteOnContext)
                {
                    this.ExecuteOnContext(
                        () =>
                        {
                            Monitor.Exit(this.getAlarmsLock);
                        },
                        null,
                        false,
                        "TryExitGetAlarmLockAndResetFlag");
                }
                else
                {
                    Monitor.Exit(this.getAlarmsLock);
                }
            }
            catch (Exception ex)
            {
                ex.LogToSmc(callerName, false);
            }
        }

        /// <summary>
        /// Check filter state change and update the field.
        /// </summary>
        /// <returns>True if filter state changed, otherwise false.</returns>
        private bool CheckAndUpdateFilterShelveState()
        {
            // A null or empty filter is no shelve filter, so a previous IsShelved state is cleared.
            if (string.IsNullOrEmpty(this.filter))
            {
                bool isCleared = this.filterState != FilterState.None;
                this.filterState = FilterState.None;
                return isCleared;
            }

            var currentFilterState = FilterState.None;
            // The match is ordinal and case-sensitive, even though the Filter setter compares
            // filters ignoring case. A change only in case therefore leaves the shelve state
            // unchanged.
            if (this.filter.Contains(ShelveFilterString))
            {
                currentFilterState = FilterState.IsShelved;
            }

            if (currentFilterState != this.filterState)
            {
                this.filterState = currentFilterState;
                return true;
            }

            return false;
        }

        /// <summary>
        /// Acknowledge selected alarms with comment and operator information as asynchronized.
        /// </summary>
        /// <param name="selectedAlarmsId">Ids of to be ACKed alarms.</param>
        /// <param name="comment">User input comment.</param>
        /// <param name="operatorName">Operator name.</param>
        /// <param name="operatorNode">Operator node.</param>
        /// <param name="operatorDomain">Operator domain.</param>
        /// <param name="operatorFullName">Operator's full name, displayed in audit.</param>
        [SuppressMessage("Microsoft.Performance", "CA1806:DoNotIgnoreMethodResults")]
        private void AckSelectedAlarmsAsync(string[] selectedAlarmsId, string comment, string operatorName,
            string operatorNode, string operatorDomain, string operatorFullName)
        {
            // Any operator detail left empty falls back to the current Windows user, domain or
            // machine.
            operatorName = string.IsNullOrEmpty(operatorName) ? Environment.UserName : operatorName;
            operatorFullName = string.IsNullOrEmpty(operatorFullName) ? Environment.UserName : operatorFullName;
            operatorDomain = string.IsNullOrEmpty(operatorDomain) ? Environment.UserDomainName : operatorDomain;
            operatorNode = string.IsNullOrEmpty(operatorNode) ? Environment.MachineName : operatorNode;

            this.ExecuteAsync(
                () =>
                {
                    if (this.proxy != null)
                    {
                        return this.proxy.AckSelectedAlarms(selectedAlarmsId, comment,
                            operatorName, operatorNode, operatorDomain, operatorFullName);
                    }

                    return false;
                }).ContinueWith(
                    c =>
                    {
                        return HandleContinue(c, "AckSelectedAlarmsAsync");
                    });
        }

        // hopefully we just need one timer to make all status change works
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "process by caller thread or context")]
        private void OnTimerTick(object state)
        {
            int nextCheckPeriod = this.checkPeriod;
            var now = DateTime.Now;

            try
            {
                try
                {
                    // The get-alarms lock is probed with a zero timeout so a tick never waits on a
                    // fetch in progress. When it is taken and no fetch is running, it is released
                    // at once and the real work is queued on the context. When it is busy, the
                    // next tick comes after 200 ms instead of the full period.
                    if (Monitor.TryEnter(this.getAlarmsLock, 0))
                    {
                        if (!this.isGettingAlarms)
                        {
                            this.TryExitGetAlarmsLock(false, "OnTimerTick");

                            // Parallel, these context based thread should unblock caller thread.
                            this.ExecuteOnContext(
                                () =>
                                {
                                    bool isNoAlarmRecords;

                                    lock (this.alarmLock)
                                    {
                                        isNoAlarmRecords = this.alarmRecords.Count <= 0;
                                    }

                                    lock (this.subscribeLock)
                                    {
                                        if (this.proxy != null && this.isSubscribed)
                                        {
                                            // An empty list or a finished acknowledge forces a
                                            // full refresh. Otherwise only the changes since the
                                            // last poll are requested. Nothing is requested until
                                            // an active-alarm result has marked the subscription
                                            // as done.
                                            if (isNoAlarmRecords || this.isForceGetAllAlarms)
                                            {
                                                // The force flag is set by ProxyAckAlarmFinished and
                                                // is consumed here, so one acknowledge causes
                                                // exactly one full refresh.
                                                this.isForceGetAllAlarms = false;

                                                // get all alarms.
                                                this.GetAllActiveAlarmsAsync(false);
                                            }
                                            else
                                            {
                                                this.GetChangedAlarmsAsync();
                                            }
                                        }
                                    }
                                },
                                null,
                                false,
                                "OnTimerTick");
                        }
                        else
                        {
                            this.TryExitGetAlarmsLock(false, "OnTimerTick");

                            // try get again in 200 ms.
                            nextCheckPeriod = 200;
                        }
                    }
                    else
                    {
                        // try get again in 200 ms.
                        nextCheckPeriod = 200;
                    }

                    this.OnTickDoSubscribeOrUnsubscribe();

                    // The time spent in this tick is subtracted from the next delay, with a floor
                    // of 1 ms. For example, a 1000 ms period and a tick that took 30 ms gives a
                    // 970 ms wait. A 200 ms retry that took 250 ms gives 1 ms.
                    nextCheckPeriod = (int)Math.Max(nextCheckPeriod - DateTime.Now.Subtract(now).TotalMilliseconds, 1);
                }
                catch (Exception ex)
                {
                    ex.LogToSmc("OnTimerTick", false);
                }
            }
            finally
            {
                // The timer is one-shot (period Infinite) and is re-armed only here, so ticks
                // never overlap. Re-arming is skipped once disposing has started or the timer is
                // gone. The timer lock orders this against DisposeManaged, which disposes the
                // timer and sets it to null.
                lock (this.timerLock)
                {
                    try
                    {
                        if (this.timer != null && !this.IsStartDisposing)
                        {
                            this.timer.Change(nextCheckPeriod, Timeout.Infinite);
                        }
                    }
                    catch (Exception ex)
                    {
                        ex.LogToSmc("OnTimerTick", false);
                    }
                }
            }
        }

        #endregion

        #region IAlarmControlViewModel Implementation

        /// <summary>
        /// These explicit interface members forward to the base class.
        /// </summary>
        void IAlarmControlViewModel.RegisterRuntimeDataSubscriber(Func<AlarmModelData, string> getSubscribeTagFunc, Func<AlarmModelData, object> modelValueAccessor, Action<object> action, Func<object, VTQ> vtqReader)
        {
            this.RegisterRuntimeDataSubscriber(getSubscribeTagFunc, modelValueAccessor, action, vtqReader);
        }

        void IAlarmControlViewModel.OnSubscriberReceiveValueChange(string itemReference, object vtqValue, DateTime timestamp, string textValue)
        {
            this.OnSubscriberReceiveValueChange(itemReference, vtqValue, timestamp, textValue);
        }

        AlarmDataCollection IAlarmControlViewModel.Alarms
        {
            get
            {
                return this.Alarms;
            }
        }

        event EventHandler<CollectionChangedEventArgs<AlarmModelData>> IAlarmControlViewModel.AlarmCollectionChanged
        {
            add { this.AlarmCollectionChanged += value; }

            remove { this.AlarmCollectionChanged -= value; }
        }

        #endregion
    }
}
