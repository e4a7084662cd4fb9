/*
 * Wraps one IDataClient, created for a single connection string, and exposes it to runtime clients
 * for subscriptions, monitored items, reads, plain, secured and verified writes, and publish
 * polling. Most data operations take the read side of dataProviderLockObject and delegate to an
 * Internal method, which checks the connection, calls the provider, logs failures and reports
 * through an out flag whether the session must be dropped. The public wrapper then calls
 * ReleaseConnection after leaving the read lock, because releasing needs the write lock. Writes
 * reserve a handle in writeStatusMap, and PublishUpdates later drains write completions through
 * PublishWriteComplete and removes those handles. SyncConnect or AsyncConnect establishes the
 * session, and CheckConnection starts throttled background reconnects with a fast and then a slow
 * retry period. For external connections a keep-alive timer pings the session and polls its
 * status.
 */
namespace ElleLix.Visualization.Services.RuntimeData.ASBIdataProvider
{
    using System;
    using System.Collections.Concurrent;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Configuration;
    using System.Diagnostics.CodeAnalysis;
    using System.Linq;
    using System.Runtime.InteropServices;
    using System.ServiceModel;
    using System.Threading;
    using System.Threading.Tasks;

    using ElleLix.Client.HostContracts;
    using ElleLix.Client.RuntimeData;
    using ElleLix.RuntimeData.ASBRuntimeDataContracts;
    using ElleLix.RuntimeData.RuntimeDataContracts;
    using ElleLix.Visualization.Services.RuntimeData.RuntimeDataSupport;
    using ElleLix.Visualization.Services.RuntimeData.TableBase;

    using ElleLixServices;
    using ElleLixServices.ASBContract;
    using ElleLixServices.Common;
    using ElleLixServices.Contract;

    using Asb.Base.V2;
    using Asb.Runtime.V3;

    using Client.CommonCore;
    using Diagnostics;
    using Client.CommonTypes;
    using TimeProvider = TimeProvider.TimeProviderService;
    using UserToken = ElleLix.RuntimeData.RuntimeDataContracts.UserToken;
    using ItemStatus = Asb.Runtime.V3.ItemStatus;
    using ItemWriteComplete = Asb.Runtime.V3.ItemWriteComplete;

#pragma warning disable 1591
    /// <summary>
    /// The static settings (reconnection periods, ReconnectionCount, CheckValidConnection,
    /// ReadOnlyConnection, DiagnosticsEnable) and the static writeHandle counter are shared by
    /// every instance. Initialize resets most of them whenever any instance is constructed, so
    /// values set by a host can be overwritten by a later construction.
    /// </summary>
    [SuppressMessage(
        "Microsoft.Maintainability",
        "CA1506:AvoidExcessiveClassCoupling",
        Justification = "Reviewed, refactor post 1.0 as part of supporting connections to multiple IData versions.")]
    public class DataConnection : Disposable, IRuntimeClientDataProvider
    {
        // Connection string for the local InTouch IO server.  Not to be confused with "self" connections made to ASB created by the ASB Service.
        private const string InTouchConnectionString = "InTouch";
        // a best effort to get the first read data
        private const long MaxDataQueueSize = 1;
        /// <summary>
        /// Sample interval sent with every MonitoredItem built here and with each
        /// CreateSubscription call, so items and subscriptions use the same interval.
        /// </summary>
        private const ulong DataProviderSampleInterval = 100;
        /// <summary>
        /// Due time and period, in milliseconds, of the keep-alive timer. UpdateStatus also adds it
        /// to timeElapsedSinceGetStatus on each tick, so with GetStatusTimeInterval of 300000 the
        /// status is queried on every 12th tick (300000 / 25000 = 12).
        /// </summary>
        private const long KeepAliveTimeInterval = 25000;

        /// <summary>
        /// Gets the last checked connection status from MDT/AppEngine in milliseconds
        /// </summary>
        private const long GetStatusTimeInterval = 300000;

        // When enabled the data connection calls CanEstablishConnection in order to check whether the connection is valid.  Avoids timing out for invalid connection strings.
        // Connections to ASB Services listed in the ASB registry will always return valid connections.  This option is useful to preserve legacy behavior when connecting to OPCClassic subscriptions.
        // This option is mapped to a configuration key and is off by default.
        private const string CheckValidConnectionConfigKey = "CheckValidIDataConnection";
        // Allow AIS to force read-only connections for remote host connections.
        private const string ReadOnlyConnectionConfigKey = "ReadOnlyIDataConnection";

        // Local authentication service used for secured and verified writes.
        private const string LdsLocalHost = "net.tcp://localhost:9111/LDS/Probe";

        /// <summary>
        /// Item identity is by Name and ID
        /// </summary>
        private const ushort ItemIdentityTypeNameAndId = 2;

        /// <summary>
        /// Item identity is by ID
        /// </summary>
        private const ushort ItemIdentityTypeId = 1;

        /// <summary>
        /// First handle value issued by GetWriteHandle and the value it wraps back to. Handles
        /// below 2 are therefore never issued to a write.
        /// </summary>
        private const int WriteAsyncHandle = 2;
        /// <summary>
        /// Returned by CreateSubscription and SyncAddSubscription on any failure. PublishUpdates
        /// and SyncDeleteSubscription reject this value without calling the provider.
        /// </summary>
        private const int InvalidSubscriptionId = -1;
        /// <summary>
        /// Marks a reference that has no item id yet. ToMonitoredItems replaces it with a fresh id
        /// from ExternalDataReferenceFactory, and AddMonitoredItemsInternal puts it back when the
        /// provider returns no item status.
        /// </summary>
        public const ulong InvalidSubscriptionItemId = 0;

        /// <summary>
        /// This counter is static, so it is shared by every DataConnection, and each constructor
        /// resets it to WriteAsyncHandle. GetWriteHandle advances it while holding a lock on the
        /// calling instance's own writeStatusMap.
        /// </summary>
        private static uint writeHandle;

        /// <summary>
        /// For in-proc data connections the security config will be retrieved locally via the host process.
        /// </summary>
        private readonly bool inprocConnection;

        /// <summary>
        /// The read side is held by every provider call (add/delete items, reads, writes, publish,
        /// subscription state, keep-alive). The write side is held by SyncConnect, SyncReconnect,
        /// SyncDisconnect, ReleaseConnection and Dispose. Recursion is enabled so SyncReconnect can
        /// hold the write lock while ReleaseConnection and SyncConnect take it again. Dispose sets
        /// this field to null.
        /// </summary>
        private ReaderWriterLockSlim dataProviderLockObject;
        /// <summary>
        /// Null until GetIDataProvider creates it, and null again after ReleaseConnection,
        /// SyncDisconnect or Dispose. It is replaced only under the write lock.
        /// </summary>
        private IDataClient dataProvider;
        /// <summary>
        /// Its Id is copied from the provider's ConnectionID after a successful connect, and the
        /// value is passed to nearly every provider call. The log messages for connect and
        /// disconnect also show it.
        /// </summary>
        private ConnectionId connectionId;
        /// <summary>
        /// Set after the first logged publish error, so later publish errors on this instance are
        /// not logged again. Nothing in this class sets it back to false.
        /// </summary>
        private bool isPublishErrorLogged;
        /// <summary>
        /// Static, so the first publish success message is logged once for all instances.
        /// UpdateStatus leaves it false after a connection status change, which lets the next
        /// success message be logged again.
        /// </summary>
        private static bool isPublishDemoLogged;
        /// <summary>
        /// Prevents StartReconnection from starting a second background attempt while one is
        /// running. The reconnect task clears it in its finally block.
        /// </summary>
        private bool isReconnecting;
        private IClientEventAggregator clientAggregatorService;
        /// <summary>
        /// Volatile because SecureWriteVerifyWriteService reads it outside the lock in its
        /// double-checked lazy initialisation.
        /// </summary>
        private volatile ISecureWriteVerifyWriteDialogService secureWriteVerifyWriteService;
        /// <summary>
        /// The discovery lookup for the InTouchConnectionString endpoint runs at most once per
        /// process, on first use. Its result is then reused by the constructor and by
        /// IsInvalidSubscription.
        /// </summary>
        private static readonly Lazy<bool> IsAsbInTouchDataService = new Lazy<bool>(CheckAsbInTouchDataService);
        /// <summary>
        /// IsInvalidSubscription treats this connection string as valid without any endpoint
        /// lookup, the same as an in-proc connection.
        /// </summary>
        internal const string ViewAppConnectionString = "$MyViewApp";
        /// <summary>
        /// Receives a pending entry for each Write through UpdateWriteStatus, and processes
        /// completions in PerformPublishWriteComplete, where it returns the handles of secured
        /// writes. Dispose disposes it and sets it to null.
        /// </summary>
        private AsyncWriteProcessor asyncWriteProcessor;

        /// <summary>
        /// Chains to the string constructor, which already runs Initialize, then stores the given
        /// provider and flags and runs Initialize again. Initialize resets the static reconnection
        /// settings, so constructing any instance affects the others.
        /// </summary>
        public DataConnection(string connectionString, IDataClient attributeProvider, bool participatesHistoricalPlayback, bool inprocConnection)
            : this(connectionString)
        {
            this.participatesHistoricalPlayback = participatesHistoricalPlayback;
            this.dataProvider = attributeProvider;
            this.inprocConnection = inprocConnection;

            this.Initialize();
        }

        /// <summary>
        /// Same as the overload above, except participatesHistoricalPlayback keeps its default of
        /// true and inprocConnection stays false.
        /// </summary>
        public DataConnection(string connectionString, IDataClient attributeProvider)
            : this(connectionString)
        {
            this.dataProvider = attributeProvider;
            this.Initialize();
        }

        /// <summary>
        /// Defaults to true. Only the four-argument constructor assigns it.
        /// </summary>
        private readonly bool participatesHistoricalPlayback = true;
        /// <summary>
        /// Maps a write handle to the reference and the VTS that were written. GetWriteHandle adds
        /// the entries. Failed writes and WriteComplete remove them, and RemovePendingWriteItem
        /// removes one on request. PerformPublishWriteComplete asks the provider for completions
        /// only while this map has entries.
        /// </summary>
        private ConcurrentDictionary<uint, Tuple<IExternalDataReference, VTS>> writeStatusMap;
        /// <summary>
        /// Volatile because StartKeepAliveTimer checks it outside the lock before creating it, and
        /// Dispose disposes it and sets it to null from another thread.
        /// </summary>
        private volatile System.Threading.Timer keepAliveTimer;
        /// <summary>
        /// Counts consecutive failed background reconnects. Once it exceeds ReconnectionCount the
        /// retry period switches to SlowReconnectionPeriod, and a success resets it to 0.
        /// </summary>
        private int reconnectionRetryCount;
        private IUserAuthentication userAuthentication;

        /// <summary>
        /// Set to true when SyncConnect succeeds. ReleaseConnection raises Disconnected only while
        /// it is true and clears it, so one lost session raises the event at most once.
        /// </summary>
        private bool previousConnected;
        /// <summary>
        /// Starts at construction time, so StartReconnection cannot begin its first attempt until
        /// ReconnectionPeriod has passed since the object was created.
        /// </summary>
        private DateTime lastReconnectionTried = TimeProvider.Now;
        /// <summary>
        /// Milliseconds counted by UpdateStatus in steps of KeepAliveTimeInterval. It is reset to 0
        /// each time GetStatus is called, whether or not that call succeeds.
        /// </summary>
        private long timeElapsedSinceGetStatus;
        /// <summary>
        /// The task started by AsyncConnect. The task sets this field back to null when it
        /// finishes, and Dispose waits on it for a bounded time.
        /// </summary>
        private Task connectionInProgressTask;
        /// <summary>
        /// Set to true before AsyncConnect starts its task and cleared in the task's finally block.
        /// StartReconnection checks it so it does not start a reconnect while an initial connect is
        /// running.
        /// </summary>
        private bool connectionInProgress;
        /// <summary>
        /// While it holds LicenseInitializing, UpdateStatus queries the status on every keep-alive
        /// tick instead of every 300000 ms, until GetStatus reports a different value.
        /// </summary>
        private ConnectionStatus connectionStatus = ConnectionStatus.LicenseInitializing;

        /// <summary>
        /// The base constructor. It records the connection string, creates the async write
        /// processor, resets the shared static handle counter to 2, and creates the write map and
        /// the recursive lock. It then warns when the InTouchConnectionString is used but no
        /// matching endpoint is registered, and runs Initialize.
        /// </summary>
        public DataConnection(string connectionString)
        {
            this.ConnectionString = connectionString;
            this.asyncWriteProcessor = new AsyncWriteProcessor(this);
            writeHandle = WriteAsyncHandle;
            this.writeStatusMap = new ConcurrentDictionary<uint, Tuple<IExternalDataReference, VTS>>();
            this.dataProviderLockObject = new ReaderWriterLockSlim(LockRecursionPolicy.SupportsRecursion);

            // The InTouch check runs first, so the cached discovery lookup is only triggered for
            // that connection string.
            if (this.IsInTouchConnectionString && !IsAsbInTouchDataService.Value)
            {
                Logger.LogWarning(() => ASBIDataProviderResources.InTouchNotSupported_ErrorMessage);
            }

            this.Initialize();
        }

        /// <summary>
        /// Gets or sets external data reference factory required for getting 
        /// next subscripiton id and to update the value to datareference object
        /// </summary>
        public IExternalDataReferenceFactory ExternalDataReferenceFactory { get; set; }

        /// <summary>
        /// Raised from the background reconnect task after SyncReconnect succeeds, so handlers run
        /// on a thread-pool thread with a null EventArgs.
        /// </summary>
        public event EventHandler Reconnected;

        /// <summary>
        /// Raised from AsyncConnect's task only when SyncConnect returns true. A direct SyncConnect
        /// call does not raise it.
        /// </summary>
        public event EventHandler Connected;

        /// <summary>
        /// Raised only by ReleaseConnection, while it still holds the write lock, and only if the
        /// session had connected before. SyncDisconnect and Dispose do not raise it.
        /// </summary>
        public event EventHandler Disconnected;

        public string ConnectionString { get; private set; }

        /// <summary>
        /// The retry period currently in effect, in milliseconds. Initialize sets it to the fast
        /// value, and the reconnect task switches it between fast and slow. Because it is static,
        /// one instance's failures change the period for every instance.
        /// </summary>
        private static double ReconnectionPeriod { get; set; }

        public static double FastReconnectionPeriod { get; set; }

        public static double SlowReconnectionPeriod { get; set; }

        /// <summary>
        /// The number of consecutive failures tolerated before the slow period applies. It is a
        /// double compared with the int retry count, so a value of 5 switches on the sixth failure.
        /// </summary>
        public static double ReconnectionCount { get; set; }

        /// <summary>
        /// Provides a way to read configuration data in a unit test context.
        /// </summary>
        private static bool GetAppSetting(string key, bool defaultValue = false)
        {
            // A missing key yields null and a non-boolean text fails to parse, and both return
            // defaultValue. bool.TryParse accepts "true" or "false" in any letter case, with
            // surrounding whitespace.
            bool result;
            if (!bool.TryParse(ConfigurationManager.AppSettings[key], out result))
            {
                return defaultValue;
            }

            return result;
        }

        /// <summary>
        /// Determines whether Data Connections call CanEstablishConnection to validate connections before attempting to establish a data connection.
        /// </summary>
        public static bool CheckValidConnection { get; set; }

        /// <summary>
        /// Determines whether or not the connection can execute write operations.
        /// </summary>
        public static bool? ReadOnlyConnection { get; set; }

        /// <summary>
        /// Initialize static properties
        /// </summary>
        private void Initialize()
        {
            // Runs from every constructor and overwrites the shared static periods and count, and
            // resets ReconnectionPeriod to the fast value for all instances.
            FastReconnectionPeriod = 1000;
            SlowReconnectionPeriod = 30000;
            ReconnectionPeriod = FastReconnectionPeriod;
            ReconnectionCount = 5;

            // Re-read from configuration on every construction. ReadOnlyConnection, by contrast,
            // is read only while it has no value, so a value assigned by the host survives later
            // constructions.
            CheckValidConnection = GetAppSetting(CheckValidConnectionConfigKey);
            if (!ReadOnlyConnection.HasValue)
            {
                ReadOnlyConnection = GetAppSetting(ReadOnlyConnectionConfigKey);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether we enable the diagnostics
        /// </summary>
        public static bool DiagnosticsEnable { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="DataConnection" /> class.
        /// </summary>
        /// <param name="connectionString">
        /// The connection string.
        /// </param>
        /// <param name="initialConnection">
        /// synchronous connection
        /// </param>
        public DataConnection(string connectionString, bool initialConnection)
        : this(connectionString)
        {
            // When requested, connects synchronously during construction and discards the result.
            // A failure only shows through IsConnected afterwards.
            if (initialConnection)
            {
                this.SyncConnect();       
            } 
        }

        #region public properites

        public bool ParticipatesHistoricalPlayback
        {
            get
            {
                return this.participatesHistoricalPlayback;
            }
        }

        public bool IsConnected
        {
            get
            {
                try
                {
                    // Any exception from reading Connected is treated as disconnected, so callers
                    // such as PublishUpdates and CheckConnection never see that exception.
                    return this.dataProvider != null && this.dataProvider.Connected;
                }
                catch (Exception)
                {
                    return false;
                }
            }
        }

        public bool IsConnectionInProgress
        {
            get
            {
                // Reflects AsyncConnect only. SyncConnect called directly does not set this flag.
                return this.connectionInProgress;
            }
        }

        public bool IsInvalidSubscription
        {
            get
            {
                // Checks run in this order. An empty or whitespace string is invalid. In-proc or
                // ViewAppConnectionString is valid. Any other non-InTouch string is invalid only
                // when CheckValidConnection is on and discovery finds no endpoint. The InTouch
                // string is invalid when the cached InTouch lookup found nothing. For example,
                // with CheckValidConnection false, "Galaxy1" is valid without any lookup.
                if (string.IsNullOrWhiteSpace(this.ConnectionString))
                {
                    return true;
                }

                if (this.inprocConnection || this.ConnectionString.Equals(ViewAppConnectionString))
                {
                    return false;
                }

                // connection string is not empty, so check if the endpoint is valid
                if (!this.IsInTouchConnectionString)
                {
                    // This discovery runs on every evaluation. CheckConnectStatus, the keep-alive
                    // callback, StartReconnection and SyncConnect all read this property, so
                    // enabling CheckValidConnection adds a lookup to each of those calls.
                    return CheckValidConnection && 
                        !Asb.Runtime.V3.DataV3Client.FindIDataEndpoint(this.ConnectionString, DiscoveryScope.MachineAndDomain).Any();
                }

                return !IsAsbInTouchDataService.Value;
            }
        }

        private bool IsInTouchConnectionString
        {
            get
            {
                // Ordinal, case-insensitive comparison, so "intouch" and "INTOUCH" also select the
                // InTouch path.
                return string.Equals(this.ConnectionString, InTouchConnectionString, StringComparison.OrdinalIgnoreCase);
            }
        }

        public IUserAuthentication UserAuthentication
        {
            get
            {
                // Resolved lazily from the host's dependency resolver. If the resolver is null or
                // has no such service, the field stays null and resolution is tried again on the
                // next get. ProviderWrite uses the result to choose between Write and WriteUser.
                return this.userAuthentication ??
                       (this.userAuthentication =
                        ElleLix.Client.HostConfig.HostConfiguration.DependencyResolver?.GetService(
                           typeof(IUserAuthentication)) as IUserAuthentication);
            }

            set
            {
                this.userAuthentication = value;
            }
        }

        public ISecureWriteVerifyWriteDialogService SecureWriteVerifyWriteService
        {
            get
            {
                // Double-checked initialisation locked on this. StartKeepAliveTimer,
                // ClientAggregationService and StartReconnection's Monitor.TryEnter use the same
                // object, so a StartReconnection call overlapping one of these initialisations
                // simply returns.
                if (this.secureWriteVerifyWriteService == null)
                {
                    lock (this)
                    {
                        if (this.secureWriteVerifyWriteService == null)
                        {
                            this.secureWriteVerifyWriteService =
                                ElleLix.Client.HostConfig.HostConfiguration.DependencyResolver?.GetService(
                                    typeof(ISecureWriteVerifyWriteDialogService)) as ISecureWriteVerifyWriteDialogService;
                        }
                    }
                }

                return this.secureWriteVerifyWriteService;
            }
        }

        #endregion public properites

        #region public methods

        #region IRuntimeClient interfaces

        /// <summary>
        /// Releases all resources held by this object.
        /// </summary>
        /// <param name="disposing">
        /// Is disposing or not.
        /// </param>
        protected override void Dispose(bool disposing)
        {
            // Disposed unmanaged resource.
            if (disposing)
            {
                // A null lock means Dispose has already run, so the cleanup is skipped. The
                // provider, write processor and write map are all torn down under the write lock,
                // so no read-locked operation can run during teardown.
                if (this.dataProviderLockObject != null)
                {
                    this.dataProviderLockObject.EnterWriteLock();
                    try
                    {
                        // Disconnect & Dispose the data client object.
                        if (this.dataProvider != null)
                        {
                            try
                            {
                                var disposableDataClient = this.dataProvider as IDisposable;
                                if (disposableDataClient != null)
                                {
                                    // Exceptions from disposing the client are swallowed, and the
                                    // finally block still clears the reference, so the rest of the
                                    // cleanup always runs.
                                    disposableDataClient.Dispose();
                                }
                            }
                            catch 
                            {
                            }
                            finally
                            {
                                this.dataProvider = null;
                            }
                        }

                        if (this.asyncWriteProcessor != null)
                        {
                            this.asyncWriteProcessor.Dispose();
                            this.asyncWriteProcessor = null;
                        }

                        if (this.writeStatusMap != null)
                        {
                            this.writeStatusMap.Clear();
                            // The map is set to null after clearing. GetWriteHandle,
                            // PerformPublishWriteComplete and RemovePendingWriteItem use it
                            // directly, so they are not meant to run after Dispose.
                            this.writeStatusMap = null;
                        }
                    }
                    finally
                    {
                        this.dataProviderLockObject.ExitWriteLock();
                        // the dispose method is a WriteLock
                        this.dataProviderLockObject.Dispose();
                        // With the lock set to null, DeleteMonitoredItems and
                        // SyncDeleteSubscription check for it and return false.
                        this.dataProviderLockObject = null;
                    }
                }

                // disposing timer and connecting task after data provider to unblock any graceful waits for these objects
                this.keepAliveTimer?.Dispose();
                this.keepAliveTimer = null;
                // Waits at most 20000 ms for AsyncConnect's task, then continues whether or not it
                // has finished. The null check covers both cases: no connect was started, or the
                // task already cleared the field in its finally block.
                this.connectionInProgressTask?.Wait(20000);
            }

            base.Dispose(disposing);
        }

        #endregion IRuntimeClient interfaces

        #endregion public methods

        // Check whether there's V3 IData service available from the registry

        #region private methods

        private static bool CheckAsbInTouchDataService()
        {
            // Searches machine- and domain-scope discovery for the InTouchConnectionString
            // endpoint. Any match counts, and the Lazy field caches the answer for the process.
            var endpoints = DataV3Client.FindIDataEndpoint(InTouchConnectionString, DiscoveryScope.MachineAndDomain);
            return endpoints.Any();
        }

        /// <summary>
        /// To avoid compiler error "CS0165: Use of unassigned local variable"
        /// </summary>
        private static void InitOutParameter(out ItemStatus[] status, out MonitoredItemValue[] values)
        {
            // Gives both out parameters null so PublishUpdates can return early on any path.
            status = null;
            values = null;
        }

        /// <summary>
        /// Builds the provider request for AddMonitoredItemsInternal. Null references are skipped.
        /// References that cannot subscribe are marked NotConnected and notified at low priority so
        /// their display updates. Each remaining reference gets a name-and-id identity and is added
        /// to both lists in the same order, so returned item i belongs to
        /// subscribableReferences[i]. For example, [A, null, B (cannot subscribe), C] yields items
        /// for A and C.
        /// </summary>
        private MonitoredItem[] ToMonitoredItems(IExternalDataReference[] dataReferences, out List<IExternalDataReference> subscribableReferences)
        {
            int monitorItemNum = dataReferences.Length;

            var monitoredItemList = new List<MonitoredItem>();
            subscribableReferences = new List<IExternalDataReference>();
            
            for (int index = 0; index < monitorItemNum; index++)
            {
                var externalReferenceItem = dataReferences[index];

                if (externalReferenceItem == null)
                {
                    continue;
                }

                if (!externalReferenceItem.CanSubscribe())
                {
                    externalReferenceItem.SetExternalReferenceStatus(StatusSettingType.NotConnected);
                    externalReferenceItem.OnDataChange(ChangePriority.Low);
                    continue;
                }

                // Items are requested active at the shared 100 ms sample interval. Type 2
                // identities send both the numeric id and the reference string.
                MonitoredItem item = new MonitoredItem { Active = true, SampleInterval = DataProviderSampleInterval };
                ItemIdentity itemIdWithName = new ItemIdentity { ItemIdentityType = ItemIdentityTypeNameAndId };

                item.SampleInterval = DataProviderSampleInterval;

                // An existing id is reused, so re-adding the same reference keeps its id. Only a
                // reference whose id is 0 draws a new one, which requires
                // ExternalDataReferenceFactory to be set before the call.
                var subscriptionItemId = (externalReferenceItem.SubscriptionItemId == DataConnection.InvalidSubscriptionItemId) ? ExternalDataReferenceFactory.GetNextSubscriptionItemID() : externalReferenceItem.SubscriptionItemId;
                externalReferenceItem.SubscriptionItemId = subscriptionItemId;

                itemIdWithName.Id = subscriptionItemId;
                itemIdWithName.Name = externalReferenceItem.ReferenceString;
                itemIdWithName.ContextName = externalReferenceItem.ContextObject; // Context name will be overriden with a valid value if the Data server is aware of a context name on the external reference string.  If the Data server is not aware of a Context Name it will remain intact.  This is required to maintain backwards compatibility. 

                item.Item = itemIdWithName;
                monitoredItemList.Add(item);
                subscribableReferences.Add(externalReferenceItem);
            }

            return monitoredItemList.ToArray();
        }

        /// <summary>
        /// Only constructs the client. Connecting is left to SyncConnect.
        /// </summary>
        private static IDataClient CreateNewDataProvider(string connectionString)
        {
            return new ASBDataClient(connectionString);
        }

        /// <summary>
        /// Same pattern as the other public wrappers. The work runs under the read lock, and
        /// ReleaseConnection runs only after ExitReadLock, because ReaderWriterLockSlim will not
        /// let a thread that holds the read lock take the write lock.
        /// </summary>
        public bool AddMonitoredItems(long subscriptionId, IExternalDataReference[] dataReferences)
        {
            var releaseConnection = false;
            bool monitoredItemsExist;

            this.dataProviderLockObject.EnterReadLock();
            try
            {
                monitoredItemsExist = this.AddMonitoredItemsInternal(subscriptionId, dataReferences, out releaseConnection);
            }
            finally
            {
                this.dataProviderLockObject.ExitReadLock();
            }

            if (releaseConnection)
            {
                ReleaseConnection();
            }

            return monitoredItemsExist;
        }

        private bool AddMonitoredItemsInternal(long subscriptionId, IExternalDataReference[] dataReferences, out bool releaseConnection)
        {
            releaseConnection = false;
            // Without a connected provider it returns false and makes no provider call.
            // CheckConnectStatus logs the miss only for a valid connection string.
            if (!this.CheckConnectStatus("AddMonitoredItems"))
            {
                return false;
            }

            try
            {
                List<IExternalDataReference> subscribableReferences;
                var filteredMonitoredItems = this.ToMonitoredItems(dataReferences, out subscribableReferences);
                var itemListCount = filteredMonitoredItems.Length;
                // No subscribable references, including an empty input array, counts as success,
                // and the provider is not called.
                if (itemListCount == 0)
                {
                    return true;
                }  

                ItemStatus[] itemStatus;
                ItemRegistration[] registration;

                // Option 0 is used here. SetItemsStateInternal passes RetainInServer for the same
                // provider call.
                var resultCode = dataProvider.AddMonitoredItems(out itemStatus, out registration, connectionId, subscriptionId, filteredMonitoredItems, 0);

                // Statuses are matched to references by index, relying on the ordering
                // ToMonitoredItems guarantees. This loop runs before the overall result is
                // checked, so successful items get their ids even when the call reports an error.
                for (var i = 0; i < itemListCount; i++)
                {
                    var reference = subscribableReferences[i];
                    if (reference == null)
                    {
                        continue;
                    }
                    if (itemStatus != null)
                    {
                        var itemState = itemStatus[i];
                        if (itemState.ErrorCode == (ushort?)ElleLixError.ElleLixErrorNone)
                        {
                            // The server's id replaces the local one, and a null id becomes 0. An
                            // item whose status carries an error keeps its previous id.
                            reference.SubscriptionItemId = (ulong)(itemState.Item.Id ?? 0);
                        }
                    }
                    else
                    {
                        // With no status array at all, every reference goes back to 0, so the next
                        // AddMonitoredItems requests fresh ids from the factory.
                        reference.SubscriptionItemId = DataConnection.InvalidSubscriptionItemId;
                    }
                }

                // Both branches only log. Whether the session is dropped depends solely on
                // IsReConnectionRequired, and a license failure never matches it.
                if (resultCode.ResultCodeAsError != ElleLixError.ElleLixErrorNone)
                {
                    if (resultCode.ResultCodeAsError == ElleLixError.ElleLixSessionLicenseFailure)
                    {
                        string errorMessage;
                        string infoMessage;
                        GetInfoAndErrorMessage(resultCode, out infoMessage, out errorMessage);

                        Diagnostics.Logger.LogWarning(() => string.Format(ASBIDataProviderResources.Culture,
                            ASBIDataProviderResources.ID_ADD_MONITED_ITEMS_TO_SUB_ERR_LIC,
                            filteredMonitoredItems.Length, subscriptionId, errorMessage, infoMessage));
                    }
                    else
                    {
                        Diagnostics.Logger.LogWarning(() => string.Format(ASBIDataProviderResources.Culture,
                            ASBIDataProviderResources.ID_ADD_MONITED_ITEMS_TO_SUB_ERR,
                            filteredMonitoredItems.Length, subscriptionId, resultCode.ResultCodeAsError, resultCode.ResultCodeAsError));
                    }
                    releaseConnection = IsReConnectionRequired(ref resultCode);
                    return false;
                }
            }
            catch (CommunicationException ce)
            {
                Diagnostics.Logger.LogCustom(Diagnostics.Logger.ConnectionCategory, () => ce.ToString());
                // A communication failure always asks the wrapper to release the connection. Other
                // exceptions below are logged and keep the session.
                releaseConnection = true;
                return false;
            }
            catch (Exception ex)
            {
                Diagnostics.Logger.LogWarning(() => string.Format(
                    ASBIDataProviderResources.Culture,
                    ASBIDataProviderResources.ID_CAUGHT_EXCEPTION_COMMON,
                    "AddMonitoredItems",
                    ex));
                return false;
            }

            return true;
        }

        /// <summary>
        /// Returns false without touching the provider once Dispose has cleared the lock. The
        /// release request is honoured only after the read lock is exited.
        /// </summary>
        private bool DeleteMonitoredItems(
            long subscriptionId, 
            IExternalDataReference[] dataReferences, 
            out ItemStatus[] status)
        {
            var releaseConnection = false;
            var itemStatusAvailable = false;
            status = null;
            if (this.dataProviderLockObject != null)
            {
                this.dataProviderLockObject.EnterReadLock();
                try
                {
                    itemStatusAvailable = this.DeleteMonitoredItemsInternal(subscriptionId, dataReferences, out status, out releaseConnection);
                }
                finally
                {
                    this.dataProviderLockObject.ExitReadLock();
                }

                if (releaseConnection)
                {
                    ReleaseConnection();
                }
            }

            return itemStatusAvailable;
        }

        /// <summary>
        /// Deletes the monitored items for a subscription from the ASB Service
        /// </summary>
        /// <param name="subscriptionId"> Subscription Handle </param>
        /// <param name="dataReferences"> The data references. </param>
        /// <param name="status">The item status.</param>
        /// <param name="releaseConnection">Perissible to release the connection.</param>
        /// <returns> Returns true if monitored items are changed successfully </returns>
        private bool DeleteMonitoredItemsInternal(long subscriptionId, IExternalDataReference[] dataReferences, out ItemStatus[] status, out bool releaseConnection)
        {
            status = null;
            releaseConnection = false;
            if (!this.CheckConnectStatus("DeleteMonitoredItems"))
            {
                return false;
            }

            var itemStatusAvailable = false;
            try
            {
                // Validate connection and permissions.
                if (subscriptionId <= 0)
                {
                    return itemStatusAvailable;
                }

                var itemNum = dataReferences.Length;
                var monitorItemList = new List<MonitoredItem>();
                // Deletion uses id-only identities (type 1) built from each reference's current
                // SubscriptionItemId. Null references and references that cannot subscribe are
                // skipped, matching how ToMonitoredItems filtered them on add.
                for (var i = 0; i < itemNum; i++)
                {
                    var reference = dataReferences[i];
                    if (reference == null || !reference.CanSubscribe())
                    {
                        continue;
                    }

                    MonitoredItem item = new MonitoredItem { Active = true, SampleInterval = DataProviderSampleInterval };
                    ItemIdentity itemIdWithId = new ItemIdentity { ItemIdentityType = ItemIdentityTypeId };
                    itemIdWithId.Id = dataReferences[i].SubscriptionItemId;
                    item.Item = itemIdWithId;
                    monitorItemList.Add(item);
                }

                // Rechecks Connected just before the call. CheckConnectStatus above already
                // required it, but the provider's state can change between the two reads.
                if (this.IsDataClientV3Connected())
                {
                    // When every reference was filtered out, nothing is sent and the result is
                    // true.
                    if (monitorItemList.Count == 0)
                    {
                        return true;
                    }

                    var monitoredItems = monitorItemList.ToArray();
                    var resultCode = this.dataProvider.DeleteMonitoredItems(out status, connectionId, subscriptionId, monitoredItems);

                    // not all errors will result in a status return
                    if (resultCode.ResultCodeAsError != ElleLixError.ElleLixErrorNone)
                    {
                        // A license failure is logged with its messages and never requests a
                        // release. Other errors are tested with IsReConnectionRequired.
                        if (resultCode.ResultCodeAsError == ElleLixError.ElleLixSessionLicenseFailure)
                        {
                            string errorMessage;
                            string infoMessage;
                            GetInfoAndErrorMessage(resultCode, out infoMessage, out errorMessage);

                            Diagnostics.Logger.LogWarning(
                                () => string.Format(ASBIDataProviderResources.Culture, ASBIDataProviderResources.ID_DEL_MONITED_ITEMS_ERR_LIC, errorMessage, infoMessage));
                        }
                        else
                        {
                            releaseConnection = IsReConnectionRequired(ref resultCode);
                            Diagnostics.Logger.LogWarning(() => string.Format(
                                ASBIDataProviderResources.Culture,
                                ASBIDataProviderResources.ID_DEL_MONITED_ITEMS_ERR,
                                subscriptionId,
                                resultCode.ResultCodeAsError,
                                resultCode.ResultCodeAsError));
                        }
                    }
                    else
                    {
                        // Status is reported as available only when the provider returns no error.
                        // The status array may still have been filled by a failing call.
                        itemStatusAvailable = true;
                    }
                }
                else
                {
                    // no need to throw an exception if this is called (possibly during shutdown).  It is non-recoverable.
                    Diagnostics.Logger.LogTrace(
                        () => string.Format("Will not attempt to delete monitored items. There is no connection to '{0}'.", this.ConnectionString));
                }
            }
            catch (CommunicationException ce)
            {
                Diagnostics.Logger.LogCustom(Diagnostics.Logger.ConnectionCategory, () => ce.ToString());
                releaseConnection = true;
            }
            catch (Exception ex)
            {
                Diagnostics.Logger.LogWarning(() =>
                                              string.Format(
                                                  ASBIDataProviderResources.Culture,
                                                  ASBIDataProviderResources.ID_CAUGHT_EXCEPTION_COMMON,
                                                  "DeleteMonitoredItems", 
                                                  ex));
                itemStatusAvailable = false;
            }

            return itemStatusAvailable;
        }

        /// <summary>
        /// Reads Connected without a null check, so callers must already know the provider exists.
        /// CheckConnectStatus ensures this before the only call.
        /// </summary>
        private bool IsDataClientV3Connected()
        {
            return this.dataProvider.Connected;
        }

        /// <summary>
        /// Batch write by reference name. The read-only check runs before the lock is taken.
        /// Initialize gives ReadOnlyConnection a value during construction, so .Value does not
        /// throw afterwards.
        /// </summary>
        public WriteOperationStatus SyncWrite(IExternalDataReference[] externalReference, VTS[] values, int[] elementIndex)
        {
            if (ReadOnlyConnection.Value)
            {
                Logger.LogTrace(() => string.Format(ASBIDataProviderResources.Culture, ASBIDataProviderResources.ID_WRITE_ERROR_READONLY));
                return WriteOperationStatus.WriteConnectionReadOnly;
            }
            
            bool releaseConnection = false;

            this.dataProviderLockObject.EnterReadLock();
            WriteOperationStatus status;
            try
            {
                status = this.SyncWriteInternal(externalReference, values, elementIndex, out releaseConnection);
            }
            finally
            {
                this.dataProviderLockObject.ExitReadLock();
            }

            if (releaseConnection)
            {
                ReleaseConnection();
            }
            return status;
        }

        private WriteOperationStatus SyncWriteInternal(IExternalDataReference[] externalReference, VTS[] values, int[] elementIndex, out bool releaseConnection)
        {
            releaseConnection = false;
            if (ReadOnlyConnection.Value)
            {
                Logger.LogTrace(() => string.Format(ASBIDataProviderResources.Culture, ASBIDataProviderResources.ID_WRITE_ERROR_READONLY));
                return WriteOperationStatus.WriteConnectionReadOnly;
            }

            if (!this.CheckConnectStatus("Write"))
            {
                return WriteOperationStatus.WriteConnectionFailed;
            }

            // These argument checks come after the connection check, so with no connection even
            // null arguments report WriteConnectionFailed.
            if (externalReference == null || values == null || elementIndex == null)
            {
                return WriteOperationStatus.WriteFailedInvalidParameter;
            }

            // All three arrays must have the same length. For example, 3 references with 2 values
            // return WriteFailedInvalidParameter before anything is sent.
            if (externalReference.Length != values.Length || externalReference.Length != elementIndex.Length)
            {
                return WriteOperationStatus.WriteFailedInvalidParameter;
            }

            int size = externalReference.Length;
            ItemIdentity[] itemIds = new ItemIdentity[size];
            WriteValue[] writeValues = new WriteValue[size];

            for (int i = 0; i < size; i++)
            {
                itemIds[i].Name = externalReference[i].ReferenceString;
                writeValues[i] = DataConverter.VTSToWriteValue(values[i], elementIndex[i]);
            }

            try
            {
                ItemStatus[] itemStatus;
                // This overload sends no connection id or write handle and creates no
                // writeStatusMap entry. No write completion is tracked, and success is reported as
                // WriteNoStatus.
                ElleLixResult resultCode = this.dataProvider.Write(out itemStatus, itemIds, writeValues, 0);

                if (resultCode.ResultCodeAsError == ElleLixError.ElleLixErrorNone)
                {
                    return WriteOperationStatus.WriteNoStatus;
                }

                releaseConnection = IsReConnectionRequired(ref resultCode);
                return WriteOperationStatus.WriteFailed;
            }
            catch (CommunicationException ce)
            {
                Diagnostics.Logger.LogCustom(Diagnostics.Logger.ConnectionCategory, () => ce.ToString());
                releaseConnection = true;
                return WriteOperationStatus.WriteFailed;
            }
        }

        /// <summary>
        /// Pushes data to the data provider.
        /// </summary>
        /// <param name="externalReference">
        /// The External data Reference Item.
        /// </param>
        /// <param name="newVTS">
        /// The new V T S.
        /// </param>
        /// <param name="elementIndex"></param>
        /// <param name="uiConext"></param>
        /// <returns>
        /// The <see cref="WriteOperationStatus"/>.
        /// </returns>
        [SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", MessageId = "elementIndex", Justification = "No need to Catch the GeneralException Types")]
        public WriteOperationStatus Write(IExternalDataReference externalReference, VTS newVTS, int elementIndex, SynchronizationContext uiConext = null)
        {
            // Single-item tracked write. A read-only connection refuses it before any lock is
            // taken. Otherwise the outcome and any release request come from WriteInternal.
            if (ReadOnlyConnection.Value)
            {
                Logger.LogTrace(() => string.Format(ASBIDataProviderResources.Culture, ASBIDataProviderResources.ID_WRITE_ERROR_READONLY));
                return WriteOperationStatus.WriteConnectionReadOnly;
            }

            var releaseConnection = false;

            this.dataProviderLockObject.EnterReadLock();
            WriteOperationStatus writeOperationStatus;

            try
            {
                 writeOperationStatus = this.WriteInternal(externalReference, newVTS, elementIndex, uiConext, out releaseConnection);
            }
            finally
            {
                this.dataProviderLockObject.ExitReadLock();
            }

            if (releaseConnection)
            {
                ReleaseConnection();
            }

            return writeOperationStatus;
        }

        /// <summary>
        /// The handle is reserved and the pending state recorded before the provider call, so a
        /// completion picked up by the next PublishUpdates finds its entry. When the provider
        /// rejects the write, the VTS write status is restored and both pending records for the
        /// handle are removed.
        /// </summary>
        private WriteOperationStatus WriteInternal(IExternalDataReference externalReference, VTS newVTS, int elementIndex, SynchronizationContext uiConext, out bool releaseConnection)
        {
            releaseConnection = false;
            if (!this.CheckConnectStatus("Write"))
            {
                return WriteOperationStatus.WriteConnectionFailed;
            }

            // Identity type 1 selects lookup by id. The reference string is sent along as Name.
            ItemIdentity itemId = new ItemIdentity { ItemIdentityType = ItemIdentityTypeId, Id = externalReference.SubscriptionItemId, Name = externalReference.ReferenceString };
            WriteValue value = DataConverter.VTSToWriteValue(newVTS, elementIndex);
            var localWriteHande = this.GetWriteHandle(externalReference, newVTS);

            try
            {
                // Saved so a rejected write can restore the VTS to the write status it had before
                // UpdateWriteStatus marked it pending.
                var currentWriteStatus = newVTS.WriteStatus;
                this.UpdateWriteStatus(newVTS, value, externalReference, elementIndex, localWriteHande, uiConext);

                ItemStatus[] itemStatus;
                ElleLixResult resultCode = ProviderWrite(itemId, value, localWriteHande, out itemStatus);

                if (resultCode.ResultCodeAsError == ElleLixError.ElleLixErrorNone)
                {
                    // Success only means the provider accepted the request. The final outcome
                    // arrives later as a write completion in PerformPublishWriteComplete.
                    this.LogWrittenData(newVTS, externalReference.ReferenceString);
                    return WriteOperationStatus.WriteNoStatus;
                }

                if (resultCode.ResultCodeAsError == ElleLixError.ElleLixSessionLicenseFailure)
                {
                    string errorMessage;
                    string infoMessage;
                    GetInfoAndErrorMessage(resultCode, out infoMessage, out errorMessage);

                    Diagnostics.Logger.LogWarning(() => string.Format(ASBIDataProviderResources.Culture, ASBIDataProviderResources.ID_WRITE_ERROR_LIC, "Write", errorMessage, infoMessage));
                }
                else
                {
                    Diagnostics.Logger.LogWarning(() => string.Format(ASBIDataProviderResources.Culture, ASBIDataProviderResources.ID_WRITE_ERROR, "Write", resultCode.ResultCodeAsError, resultCode.ResultCodeAsError));
                }

                newVTS.WriteStatus = currentWriteStatus; // roll back the write status to the original value in the VTS
                this.asyncWriteProcessor.RemoveFromPendingMap(localWriteHande);
                this.RemovePendingWriteItem(localWriteHande);
                releaseConnection = IsReConnectionRequired(ref resultCode);
                return WriteOperationStatus.WriteFailed;                
            }
            catch (CommunicationException ce)
            {
                Diagnostics.Logger.LogCustom(Diagnostics.Logger.ConnectionCategory, () => ce.ToString());
                releaseConnection = true;
                this.RemovePendingWriteItem(localWriteHande);
            }

            // Reached only after a CommunicationException. Every provider result has already
            // returned above.
            return WriteOperationStatus.WriteFailed;
        }

        /// <summary>
        /// Gets the write handle.
        /// </summary>
        /// <param name="reference">
        /// The external Reference Item.
        /// </param>
        /// <param name="newVTS">
        /// The new VTS value.
        /// </param>
        /// <returns>
        /// The async write Handle.
        /// </returns>
        private uint GetWriteHandle(IExternalDataReference reference, VTS newVTS)
        {
            // Returns the current counter and then advances it, replacing any older entry with the
            // same handle. Example: a counter at 4294967294 is returned, the next value equals
            // uint.MaxValue and is reset to 2, so uint.MaxValue itself is never issued.
            uint localWriteHande;
            lock (this.writeStatusMap)
            {
                localWriteHande = writeHandle;
                var referencePair = new Tuple<IExternalDataReference, VTS>(reference, newVTS);
                this.writeStatusMap.AddOrUpdate(writeHandle, referencePair, (key, writeValue) => referencePair);

                writeHandle++;
                if (writeHandle == uint.MaxValue)
                {
                    writeHandle = WriteAsyncHandle;
                }
            }

            return localWriteHande;
        }

        /// <summary>
        /// The read data.
        /// </summary>
        /// <param name="externalReference"></param>
        /// <returns>
        /// The <see cref="VTS"/>.
        /// </returns>
        public VTS Read(IExternalDataReference externalReference)
        {
            // Synchronous single-item read. It returns null when not connected, on a provider
            // error, when no value comes back, or after a communication failure.
            var releaseConnection = false;
            this.dataProviderLockObject.EnterReadLock();
            VTS vts;

            try
            {
                vts = this.ReadInternal(externalReference, out releaseConnection);
            }
            finally
            {
                this.dataProviderLockObject.ExitReadLock();
            }

            if (releaseConnection)
            {
                ReleaseConnection();
            }
            return vts;
        }

        /// <summary>
        /// Reads data from the ASB service
        /// </summary>
        /// <param name="externalReference">The external reference object.</param>
        /// <param name="releaseConnection">Perissible to release the connection.</param>
        /// <returns><see cref="VTS"/>.</returns>
        private VTS ReadInternal(IExternalDataReference externalReference, out bool releaseConnection)
        {
            releaseConnection = false;
            if (!this.CheckConnectStatus("Read"))
            {
                return null;
            }

            try
            {
                // The read is keyed only by SubscriptionItemId, so the reference should already
                // have an id assigned by AddMonitoredItems.
                ItemIdentity item = new ItemIdentity() { ItemIdentityType = ItemIdentityTypeId, Id = externalReference.SubscriptionItemId };

                ItemStatus[] itemStatus;
                RuntimeValue[] runtimeValues;
                var result = dataProvider.Read(out itemStatus, out runtimeValues, connectionId, new ItemIdentity[] { item });

                if (result.ResultCodeAsError == ElleLixError.ElleLixErrorNone)
                {
                    // A successful call with an empty value array falls through and returns null.
                    if (runtimeValues.Length > 0)
                    {
                        // note the assumption of one item
                        var runtimeValue = runtimeValues[0];
                        // The value is written into the VTS object that ReferenceVTS returns, and
                        // that same object is returned.
                        var vts = externalReference.ReferenceVTS;

                        // When StatusHelper.QualityStatus is null the status is left unchanged.
                        // Only the timestamp and value are updated.
                        if (StatusHelper.QualityStatus != null)
                        {
                            vts.Status = DataConverter.GetStatus(runtimeValue.Status.ASBStatusToArray());
                        }

                        // A missing timestamp is stored as DateTime.MinValue.
                        vts.TimestampInternal = runtimeValue.Timestamp ?? DateTime.MinValue;

                        var valObject = DataConverter.ConvertVariantToDataValue(runtimeValue.Value);

                        // If the variant cannot be converted (null result), the previous value is
                        // kept and only the status and timestamp change.
                        if (valObject != null)
                        {
                            vts.ValueInternal = valObject;
                        }                      

                        return vts;
                    }
                }
                else
                {
                    if (result.ResultCodeAsError == ElleLixError.ElleLixSessionLicenseFailure)
                    {
                        string errorMessage;
                        string infoMessage;
                        GetInfoAndErrorMessage(result, out infoMessage, out errorMessage);

                        Diagnostics.Logger.LogWarning(() => string.Format(ASBIDataProviderResources.Culture, ASBIDataProviderResources.ID_ELLELIX_ERROR_LIC, "Read", errorMessage, infoMessage));
                    }
                    else
                    {
                        Diagnostics.Logger.LogWarning(() => string.Format(ASBIDataProviderResources.Culture, ASBIDataProviderResources.ID_ELLELIX_ERROR, "Read", result.ResultCodeAsError, result.ResultCodeAsError));
                    }

                    releaseConnection = IsReConnectionRequired(ref result);
                }
            }
            catch (CommunicationException ce)
            {
                Diagnostics.Logger.LogCustom(Diagnostics.Logger.ConnectionCategory, () => ce.ToString());
                releaseConnection = true;
            }

            return null;
        }

        /// <summary>
        /// Gets the information and error message.
        /// </summary>
        /// <param name="result">Ellelix result.</param>
        /// <param name="infoMessage">Information message to be returned.</param>
        /// <param name="errorMessage">Error message to be returned.</param>
        private static void GetInfoAndErrorMessage(ElleLixResult result, out string infoMessage, out string errorMessage)
        {
            // Only the first entry of each message array is used. A null array, or a null or empty
            // first entry, gives string.Empty.
            errorMessage = result.ErrorMessages == null || string.IsNullOrEmpty(result.ErrorMessages[0]) ? string.Empty : result.ErrorMessages[0];
            infoMessage = result.InformationMessages == null || string.IsNullOrEmpty(result.InformationMessages[0]) ? string.Empty : result.InformationMessages[0];
        }

        [SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", MessageId = "elementIndex", Justification = "No need to Catch the GeneralException Types")]
        public WriteOperationStatus SecuredWrite(IExternalDataReference externalReference, VTS writeValue, int elementIndex, UserToken userToken, string comment = null)
        {
            // Secured write with a single user token. The lock and release pattern matches Write,
            // and the write itself is done by SecuredWriteInternal.
            var releaseConnection = false;

            this.dataProviderLockObject.EnterReadLock();
            WriteOperationStatus opStatus;

            try
            {
                opStatus = this.SecuredWriteInternal(externalReference, writeValue, elementIndex, userToken, comment, out releaseConnection);
            }
            finally
            {
                this.dataProviderLockObject.ExitReadLock();
            }

            if (releaseConnection)
            {
                ReleaseConnection();
            }

            return opStatus;
        }

        /// <summary>
        /// The GRM UserToken to ASB UserToken.
        /// </summary>
        /// <param name="userToken">
        /// The user Token.
        /// </param>
        /// <returns>
        /// The <see cref="UserToken"/>.
        /// </returns>
        private static Asb.Base.V2.UserToken ToASBUserToken(ElleLix.RuntimeData.RuntimeDataContracts.UserToken userToken)
        {
            // Copies a runtime-contract token into the ASB contract. The SAML and X509 byte arrays
            // are copied into new arrays, so the two tokens do not share buffers, and null arrays
            // stay null. userToken must not be null.
            var uToken = new Asb.Base.V2.UserToken()
            {
                Encryption = userToken.Encryption,
                HostName = userToken.HostName,
                IdType = userToken.IdType,
                LocationId = userToken.LocationId,
                Password = userToken.Password,
            };

            if (userToken.SamlToken != null)
            {
                var length = userToken.SamlToken.Length;
                uToken.SamlToken = new byte[length];
                Array.Copy(userToken.SamlToken, uToken.SamlToken, length);
            }

            uToken.UserName = userToken.UserName;
            uToken.Validity = userToken.Validity;
            uToken.JwtToken = userToken.JwtToken;

            if (userToken.X509Certificate != null)
            {
                var length = userToken.X509Certificate.Length;
                uToken.X509Certificate = new byte[length];
                Array.Copy(userToken.X509Certificate, uToken.X509Certificate, length);
            }

            return uToken;
        }

        /// <summary>
        /// SecuredWrite implementation
        /// </summary>
        /// <param name="externalReference">The external reference.</param>
        /// <param name="writeValue">The write value.</param>
        /// <param name="elementIndex">The element index.</param>
        /// <param name="userToken">The user token.</param>
        /// <param name="comment">The comment.</param>
        /// <param name="releaseConnection">Flags whether the data connection should be released</param>
        /// <returns>Operation status.</returns>
        private WriteOperationStatus SecuredWriteInternal(
            IExternalDataReference externalReference,  
            VTS writeValue, 
            int elementIndex, 
            UserToken userToken, 
            string comment, 
            out bool releaseConnection)
        {
            // Unlike WriteInternal, this reserves a handle but does not mark the VTS pending or
            // register it with the async write processor. On failure only the writeStatusMap entry
            // is removed.
            releaseConnection = false;
            if (!this.CheckConnectStatus("SecuredWrite"))
            {
                return WriteOperationStatus.WriteConnectionFailed;
            }

            WriteOperationStatus opStatus;
            ItemIdentity itemId = new ItemIdentity { ItemIdentityType = ItemIdentityTypeId, Id = externalReference.SubscriptionItemId };
            WriteValue value = DataConverter.VTSToWriteValue(writeValue, elementIndex);
            // The caller's comment travels with the value to the provider.
            value.Comment = comment;
            var localWriteHandle = this.GetWriteHandle(externalReference, writeValue);

            try
            {
                ItemStatus[] itemStatus;
                // Sent with the connection id and the reserved handle, so the completion can be
                // matched back through writeStatusMap in WriteComplete.
                ElleLixResult resultCode = dataProvider.WriteSecured(out itemStatus, connectionId, new[] { itemId }, new[] { value }, ToASBUserToken(userToken), localWriteHandle);

                if (resultCode.ResultCodeAsError == ElleLixError.ElleLixErrorNone)
                {
                    this.LogWrittenData(writeValue, externalReference.ReferenceString);
                    opStatus = WriteOperationStatus.WriteNoStatus;
                }
                else
                {
                    if (resultCode.ResultCodeAsError == ElleLixError.ElleLixSessionLicenseFailure)
                    {
                        string errorMessage;
                        string infoMessage;
                        GetInfoAndErrorMessage(resultCode, out infoMessage, out errorMessage);

                        Diagnostics.Logger.LogWarning(() => string.Format(ASBIDataProviderResources.Culture, ASBIDataProviderResources.ID_WRITE_ERROR_LIC, "SecuredWrite", errorMessage, infoMessage));
                    }
                    else
                    {
                        Diagnostics.Logger.LogWarning(() => string.Format(ASBIDataProviderResources.Culture, ASBIDataProviderResources.ID_WRITE_ERROR, "SecuredWrite", resultCode.ResultCodeAsError, resultCode.ResultCodeAsError));
                    }

                    this.RemovePendingWriteItem(localWriteHandle);
                    releaseConnection = IsReConnectionRequired(ref resultCode);
                    opStatus = WriteOperationStatus.WriteFailed;
                }
            }
            catch (CommunicationException ce)
            {
                Diagnostics.Logger.LogCustom(Diagnostics.Logger.ConnectionCategory, () => ce.ToString());
                releaseConnection = true;
                opStatus = WriteOperationStatus.WriteFailed;
                this.RemovePendingWriteItem(localWriteHandle);
            }

            return opStatus;
        }

        [SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", MessageId = "elementIndex", Justification = "No need to Catch the GeneralException Types")]
        public WriteOperationStatus VerifiedWrite(IExternalDataReference externalReference, VTS writeValue, int elementIndex, UserToken operatorToken, UserToken verifierToken, string comment = null)
        {
            // Two-token verified write. The same read-lock and later release pattern applies.
            var releaseConnection = false;

            this.dataProviderLockObject.EnterReadLock();
            WriteOperationStatus opStatus;

            try
            {
                opStatus = this.VerifiedWriteInternal(externalReference, writeValue, elementIndex, operatorToken, verifierToken, comment, out releaseConnection);
            }
            finally
            {
                this.dataProviderLockObject.ExitReadLock();
            }

            if (releaseConnection)
            {
                ReleaseConnection();
            }

            return opStatus;
        }

        /// <summary>
        /// VerifiedWrite implementation
        /// </summary>
        /// <param name="externalReference">The external reference.</param>
        /// <param name="writeValue">The write value.</param>
        /// <param name="elementIndex">The element index.</param>
        /// <param name="operatorToken">The operator token.</param>
        /// <param name="verifierToken">The verifier token.</param>
        /// <param name="comment">The comment.</param>
        /// <param name="releaseConnection">Indicated the connection is to be released.</param>
        /// <returns>Operation status.</returns>
        private WriteOperationStatus VerifiedWriteInternal(IExternalDataReference externalReference, VTS writeValue, int elementIndex, UserToken operatorToken, UserToken verifierToken, string comment, out bool releaseConnection)
        {
            releaseConnection = false;
            if (!this.CheckConnectStatus("VerifiedWrite"))
            {
                return WriteOperationStatus.WriteConnectionFailed;
            }

            // Starts as WriteFailed, so both the provider-error path and the communication-failure
            // path return it without assigning it again.
            WriteOperationStatus opStatus = WriteOperationStatus.WriteFailed;
            ItemIdentity itemId = new ItemIdentity { ItemIdentityType = ItemIdentityTypeId, Id = externalReference.SubscriptionItemId };
            WriteValue value = DataConverter.VTSToWriteValue(writeValue, elementIndex);
            value.Comment = comment;
            uint localWriteHandle = this.GetWriteHandle(externalReference, writeValue);
            try
            {
                ItemStatus[] itemStatus;
                // Both the operator and the verifier tokens are converted to ASB tokens. The call
                // carries the reserved handle for completion matching.
                ElleLixResult resultCode = dataProvider.WriteVerified(out itemStatus, connectionId, new[] { itemId }, new[] { value }, ToASBUserToken(operatorToken), ToASBUserToken(verifierToken), localWriteHandle);
                if (resultCode.ResultCodeAsError == ElleLixError.ElleLixErrorNone)
                {
                    this.LogWrittenData(writeValue, externalReference.ReferenceString);
                    opStatus = WriteOperationStatus.WriteNoStatus;
                }
                else
                {
                    if (resultCode.ResultCodeAsError == ElleLixError.ElleLixSessionLicenseFailure)
                    {
                        string errorMessage;
                        string infoMessage;
                        GetInfoAndErrorMessage(resultCode, out infoMessage, out errorMessage);

                        Diagnostics.Logger.LogWarning(() => string.Format(ASBIDataProviderResources.Culture, ASBIDataProviderResources.ID_WRITE_ERROR_LIC, "VerifiedWrite", errorMessage, infoMessage));
                    }
                    else
                    {
                        Diagnostics.Logger.LogWarning(() => string.Format(ASBIDataProviderResources.Culture, ASBIDataProviderResources.ID_WRITE_ERROR, "VerifiedWrite", resultCode.ResultCodeAsError, resultCode.ResultCodeAsError));
                    }

                    this.RemovePendingWriteItem(localWriteHandle);
                    releaseConnection = IsReConnectionRequired(ref resultCode);
                }
            }
            catch (CommunicationException ce)
            {
                Diagnostics.Logger.LogCustom(Diagnostics.Logger.ConnectionCategory, () => ce.ToString());
                releaseConnection = true;
                this.RemovePendingWriteItem(localWriteHandle);
            }

            return opStatus;
        }

        /// <summary>
        /// Retrieves current item/value pairs for monitored items in a subscription. This is the same operation IData uses to process Publish notifications.
        /// Designed for fast single pass out of the data provider with out post publish. 
        /// Locks managed internally as this call will cross domain boundaries (WCF).
        /// </summary>
        /// <param name="status">The item status.</param>
        /// <param name="values">The item value list.</param>
        /// <param name="subscriptionId">Subscription Handle</param>
        /// <returns>Returns true if value records were retrieved.</returns>
        [SuppressMessage("Microsoft.Maintainability","CA1502:AvoidExcessiveComplexity", Justification = "Mostly exception handling")]
        public bool PublishUpdates(out ItemStatus[] status, out MonitoredItemValue[] values, long subscriptionId)
        {
            // To avoid compiler error "CS0177: Out parameter 'values/status' is unassigned" when returning
            InitOutParameter(out status, out values);

            // When not connected, this returns false without trying the lock.
            if (!this.IsConnected)
            {
                return false;
            }

            bool needToReleaseConnection = false;

            // try to acquire lock for this worker thread
            if (this.dataProviderLockObject.TryEnterReadLock(0))
            {
                try
                {
                    // An invalid subscription id returns false. The finally block still releases
                    // the lock.
                    if (subscriptionId == InvalidSubscriptionId)
                    {
                        return false;
                    }

                    ElleLixResult resultCode = this.dataProvider.Publish(out status, out values, connectionId, subscriptionId);

                    // Delayed value and already publish - ElleLixErrorNone indicates data is successfully retrieved from IData. 
                    if (resultCode.ResultCodeAsError != ElleLixError.ElleLixErrorAlreadyPublished && resultCode.ResultCodeAsError != ElleLixError.ElleLixErrorNone)
                    {
                        if (!this.isPublishErrorLogged)
                        {
                            if (resultCode.ResultCodeAsError == ElleLixError.ElleLixSessionLicenseFailure)
                            {
                                Diagnostics.Logger.LogInfo(() => string.Format(ASBIDataProviderResources.Culture, ASBIDataProviderResources.ID_PUBLISH_UPDATE_ERR_LIC, subscriptionId, "Publish",
                                    resultCode.ErrorMessages == null || string.IsNullOrEmpty(resultCode.ErrorMessages[0]) ? string.Empty : resultCode.ErrorMessages[0],
                                    resultCode.InformationMessages == null || string.IsNullOrEmpty(resultCode.InformationMessages[0]) ? string.Empty : resultCode.InformationMessages[0]));
                            }
                            else
                            {
                                Diagnostics.Logger.LogInfo(() => string.Format(ASBIDataProviderResources.Culture, ASBIDataProviderResources.ID_PUBLISH_UPDATE_ERR, subscriptionId, "Publish", resultCode.ResultCodeAsError, resultCode.ResultCodeAsError));
                            }
                            this.isPublishErrorLogged = true;
                        }

                        // Whether the session is dropped is decided on every error, even once
                        // logging has been silenced by isPublishErrorLogged.
                        needToReleaseConnection = IsReConnectionRequired(ref resultCode);

                        return false;
                    }

                    // Success messages (SuccessMessages not null) are logged only while the shared
                    // flag is false.
                    if (!isPublishDemoLogged && resultCode.SuccessMessages != null)
                    {
                        isPublishDemoLogged = true;
                        Diagnostics.Logger.LogInfo(() => string.Format(ASBIDataProviderResources.Culture, ASBIDataProviderResources.ID_PUBLISH_UPDATE_INFO, "Publish", resultCode.SuccessMessages == null || string.IsNullOrEmpty(resultCode.SuccessMessages[0]) ? string.Empty : resultCode.SuccessMessages[0]));
                    }

                    // Write completions are collected after each successful publish, while the
                    // read lock is still held.
                    this.PerformPublishWriteComplete();
                }
                catch (CommunicationException ce)
                {
                    Diagnostics.Logger.LogWarning(() => ce.ToString());
                    needToReleaseConnection = true;
                    return false;
                }
                catch (Exception e)
                {
                    Diagnostics.Logger.LogWarning(() => string.Format(ASBIDataProviderResources.Culture, ASBIDataProviderResources.ID_PUBLISH_UPDATES_ERR, e, e.StackTrace));
                    return false;
                }
                finally
                {
                    // The read lock is exited before ReleaseConnection, because that method needs
                    // the write lock and would fail while this thread still holds the read lock.
                    this.dataProviderLockObject.ExitReadLock();
                    if (needToReleaseConnection)
                    {
                        ReleaseConnection();
                    }
                }
            }
            
            // Reached after a successful publish, and also when the read lock could not be taken.
            return true;
        }

        /// <summary>
        /// Post Publish Write Complete request to check for any write complete events
        /// </summary>
        private void PerformPublishWriteComplete()
        {
            // If there are pending writes check for write completes
            if (this.writeStatusMap.Count > 0)
            {
                ItemWriteComplete[] itemWriteCollection;
                var writeCompleteResult = this.dataProvider.PublishWriteComplete(out itemWriteCollection, connectionId);

                // Completions are processed only when the collection is present and the result is
                // None or AlreadyPublished. Other results leave the pending handles for a later
                // publish.
                if (itemWriteCollection != null && (writeCompleteResult.ResultCodeAsError == ElleLixError.ElleLixErrorNone || writeCompleteResult.ResultCodeAsError == ElleLixError.ElleLixErrorAlreadyPublished))
                {
                    ICollection<uint> securityWriteHandles;
                    // The async processor receives the runtime-contract copy and reports which
                    // handles belong to secured writes. WriteComplete then skips delivering those
                    // handles.
                    this.asyncWriteProcessor.ProcessPendingWrites(this.ToGRMItemWriteCollection(itemWriteCollection), out securityWriteHandles);
                    this.WriteComplete(itemWriteCollection, securityWriteHandles);
                }
            }
        }
        
        private ElleLix.RuntimeData.RuntimeDataContracts.ItemWriteComplete[] ToGRMItemWriteCollection(Asb.Runtime.V3.ItemWriteComplete[] itemWriteCollection)
        {
            // A null input returns null, and the order of the completions is kept.
            if (itemWriteCollection == null)
            {
                return null;
            }

            var collectionLength = itemWriteCollection.Length;
            List<ElleLix.RuntimeData.RuntimeDataContracts.ItemWriteComplete> itemWriteCollectionCopy = new List<ElleLix.RuntimeData.RuntimeDataContracts.ItemWriteComplete>(collectionLength);
            for ( int i= 0; i < collectionLength; i++)
            {
                itemWriteCollectionCopy.Add(this.ToGRMItemWriteComplete(itemWriteCollection[i]));
            }

            return itemWriteCollectionCopy.ToArray();
        }

        private ElleLix.RuntimeData.RuntimeDataContracts.ItemWriteComplete ToGRMItemWriteComplete(Asb.Runtime.V3.ItemWriteComplete itemWriteComplete)
        {
            // Each status keeps only its error code and item id, and the write handle is copied
            // unchanged.
            var itemStatusCollection = new List<ElleLix.RuntimeData.RuntimeDataContracts.ItemStatus>();
            foreach (var status in itemWriteComplete.Status)
            {
                itemStatusCollection.Add
                (
                    new ElleLix.RuntimeData.RuntimeDataContracts.ItemStatus()
                    {
                        ErrorCode = status.ErrorCode,
                        IdentityID = status.Item.Id
                    }
                );
            }
            
            return new ElleLix.RuntimeData.RuntimeDataContracts.ItemWriteComplete()
            {
                WriteHandle = itemWriteComplete.WriteHandle,
                Status = itemStatusCollection.ToArray()
            };
        }

        /// <summary>
        /// Invoke write complete with write handle, status and data quality from data provider.
        /// </summary>
        /// <param name="resultsWrite">
        /// The results Write.
        /// </param>
        /// <param name="securityWriteHandles">
        /// The write handles of secured writes in progress.
        /// </param>
        private void WriteComplete(IEnumerable<Asb.Runtime.V3.ItemWriteComplete> resultsWrite, ICollection<uint> securityWriteHandles = null)
        {
             // Each completion resolves its handle against writeStatusMap, delivers the status to
             // the referenced item, and removes the handle. A null WriteHandle becomes 0, which
             // GetWriteHandle never issues, so such a completion finds no entry.
             if (resultsWrite != null)
            {
                foreach (var iw in resultsWrite)
                {
                    var writeHandle = (uint)(iw.WriteHandle ?? 0);

                    // check if security writes in progress            
                    if (securityWriteHandles != null && (securityWriteHandles.Contains(writeHandle)))
                    {
                        RemovePendingWriteItem(writeHandle);
                        continue;
                    }
                    
                    //// Note: There should only be one item per write
                    var writeStatus = StatusHelper.QualityStatus != null ? DataConverter.GetStatus(iw.Status[0].Status.ASBStatusToArray()) : 0;

                    Tuple<IExternalDataReference, VTS> item;
                    this.writeStatusMap.TryGetValue(writeHandle, out item);

                    // Delivery needs both a map entry and a VTS. A null reference still gets its
                    // log check and its removal.
                    if (item != null && item.Item2 != null)
                    {
                        if (item.Item1 != null)
                        {
                            item.Item1.AddToPendingWriteCompletes(item.Item2, writeStatus);
                        }

                        LogWriteCompleteMessage(item.Item1, iw, writeStatus);
                    }

                    // Done so remove this item
                    RemovePendingWriteItem(writeHandle);
                }
            }         
        }

        /// <summary>
        /// Removes a pending write item from map.
        /// </summary>
        /// <param name="writeHandle">
        /// The write handle.
        /// </param>
        public void RemovePendingWriteItem(uint writeHandle)
        {
            // Removing a handle that is not in the map does nothing.
            Tuple<IExternalDataReference, VTS> item;
            this.writeStatusMap.TryRemove(writeHandle, out item);
        }

        /// <summary>
        /// For diagnostics purpose
        /// </summary>
        /// <param name="externalReference">
        /// The external Reference.
        /// </param>
        /// <param name="iw">
        /// The itenm write complete Collection.
        /// </param>
        /// <param name="writeStatus">
        /// The write Status.
        /// </param>
        private static void LogWriteCompleteMessage(IExternalDataReference externalReference, ItemWriteComplete iw, int writeStatus)
        {
            // we only log once write does not complete successfully.
            // We need to check if StatusHelper is null as this is called from dataconnection unit tests
            if (StatusHelper.QualityStatus != null
                && !StatusHelper.QualityStatus.IsStatusGood(writeStatus))
            {
                // The message is built lazily, and only for a write whose status is not good.
                Diagnostics.Logger.LogInfo(() => GetLogMessage(externalReference, iw, writeStatus));
            }
        }

        /// <summary>
        /// Gets the log message for info logger.
        /// </summary>
        /// <param name="externalReference">
        /// The extrenal reference.
        /// </param>
        /// <param name="iw">
        /// The item write complete.
        /// </param>
        /// <param name="writeStatus">
        /// The write status.
        /// </param>
        /// <returns>
        /// The log message
        /// </returns>
        private static string GetLogMessage(IExternalDataReference externalReference, ItemWriteComplete iw, int writeStatus)
        {
            string messgeTail = string.Empty;

            // The no-permission suffix is added when any status in the completion carries one of
            // the permission-denied codes checked by IsLackPermission.
            if (iw != null && iw.Status != null && iw.Status.Length > 0)
            {
                if (iw.Status.Any(s => IsLackPermission(s.ErrorCode)))
                {
                    messgeTail = ASBIDataProviderResources.WriteComplete_ErrorMessage_NoPermission;
                }
            }

            // The cast to byte keeps only the low 8 bits of writeStatus before it is shown as a
            // StatusSettingType name.
            return string.Format(
                ASBIDataProviderResources.WriteComplete_ErrorMessage, 
                externalReference == null ? string.Empty : externalReference.ExternalReferenceString, 
                (StatusSettingType)(byte)writeStatus, messgeTail);
        }

        /// <summary>
        /// Check IData error code to determine if it is lacking permission for writing to this tag
        /// </summary>
        /// <param name="errorCode">IData error code</param>
        /// <returns>Wether there's write permission</returns>
        private static bool IsLackPermission(ushort? errorCode)
        {
            // A null error code matches none of the three codes, so it counts as having
            // permission.
            return errorCode == (ushort?)ElleLixError.ElleLixErrorPermissionDenied
                || errorCode == (ushort?)ElleLixError.ElleLixErrorNacAccessDenied
                || errorCode == (ushort?)ElleLixError.ElleLixErrorNacAccessDeniedJwt;
        }

        private static bool IsReConnectionRequired(ref ElleLixResult resultCode)
        {
            // A session is dropped only for NotAuthorized combined with one of three specific
            // codes: server not connected, stale session closed, or invalid session. For example,
            // NotAuthorized with InvalidSession returns true. NotAuthorized with any other
            // specific code, or a license failure, returns false.
            return (resultCode.ResultCodeAsError == ElleLixError.ElleLixErrorNotAuthorized &&
                (resultCode.SpecificErrorCode == (uint)enumErrors.ASBErrorServerNotConnected ||
                    resultCode.SpecificErrorCode == (uint)enumErrors.ASBErrorSessionStaleClosed ||
                    resultCode.SpecificErrorCode == (uint)enumErrors.ASBErrorInvalidSession));
        }

        private void ReleaseConnection()
        {
            // TryEnterWriteLock(0) gives up at once if another thread holds the lock, and the
            // release is then skipped rather than retried. A later CheckConnection finds the dead
            // session and reconnects. Inside SyncReconnect, the thread already holds the write
            // lock, so the recursive entry succeeds.
            if (this.dataProvider != null && this.dataProviderLockObject.TryEnterWriteLock(0))
            {
                // try to ensure Disconnection of data provider and release of data connection
                try
                {
                    // Disconnect errors are only logged, and the finally block still disposes and
                    // clears the provider.
                    this.dataProvider.Disconnect();
                }
                catch (Exception e)
                {
                    Diagnostics.Logger.LogWarning(() => string.Format("Fail To Release Connection ConnectionString:{0} Error:{1}", this.ConnectionString, e.Message));
                }
                finally
                {
                    this.dataProvider.Dispose();
                    this.dataProvider = null;
                    // Disconnected is raised only once per session, and it is raised before the
                    // write lock is released.
                    if (this.previousConnected)
                    {
                        this.previousConnected = false;

                        Diagnostics.Logger.LogWarning(() => string.Format("Lost the data connection to '{0}'", this.ConnectionString));
                        if (this.Disconnected != null)
                        {
                            this.Disconnected(this, null);
                        }
                    }

                    this.dataProviderLockObject.ExitWriteLock();
                }
            }
        }

        /// <summary>
        /// Changes the item state of a subscription in the ASB Service
        /// </summary>
        /// <param name="subscriptionId"> Identifier of the subscription </param>
        /// <param name="isActive">Boolean indicating whether becomes enable or disable</param>
        /// <returns> True if item enable/disable state is changed successfully otherwise false </returns>
        public bool SetSubscriptionState(long subscriptionId, bool isActive)
        {
            // The flag is wrapped in a Variant, and the call uses the standard read-lock and
            // release pattern.
            var releaseConnection = false;
            bool result;
            this.dataProviderLockObject.EnterReadLock();

            try
            {
                Variant newState = Variant.Create(isActive);
                result = this.SetSubscriptionStateInternal(subscriptionId, newState, out releaseConnection);
            }
            finally
            {
                this.dataProviderLockObject.ExitReadLock();
            }

            if (releaseConnection)
            {
                ReleaseConnection();
            }

            return result;
        }

        /// <summary>
        /// Changes the item state of a subscription in the ASB Service
        /// </summary>
        /// <param name="items"> The items in the subscription </param>
        /// <param name="subscriptionId"> Identifier of the subscription </param>
        internal bool SetItemsState(MonitoredItem[] items, long subscriptionId)
        {
            // Internal entry for re-sending already built MonitoredItem records, for example with
            // a changed Active flag, under the read lock.
            var releaseConnection = false;
            bool result;
            this.dataProviderLockObject.EnterReadLock();

            try
            {
                result = this.SetItemsStateInternal(items, subscriptionId, out releaseConnection);
            }
            finally
            {
                this.dataProviderLockObject.ExitReadLock();
            }

            if (releaseConnection)
            {
                this.ReleaseConnection();
            }

            return result;
        }

        /// <summary>
        /// Internal method for setting the item state of subscriptions.
        /// </summary>
        /// <param name="items">The items in the subscription.</param>
        /// <param name="subscriptionId"> Identifier of the subscription. </param>
        /// <param name="releaseConnection">Perissible to release the connection.</param>
        /// <returns><c>true</c> if successful.</returns>
        private bool SetItemsStateInternal(MonitoredItem[] items, long subscriptionId, out bool releaseConnection)
        {
            releaseConnection = false;
            var itemStatusAvailable = false;
            if (!this.CheckConnectStatus("SyncAddSubscription"))
            {
                return false;
            }

            try
            {
                // Make the write API call
                ItemStatus[] itemStatus;
                ItemRegistration[] registration;
                // RetainInServer is passed, unlike the option 0 used by AddMonitoredItemsInternal.
                ElleLixResult resultCode = this.dataProvider.AddMonitoredItems(out itemStatus, out registration, connectionId, subscriptionId, items, (int)MonitoredItemSaveOptions.RetainInServer);
                // The return value is true only for ElleLixErrorNone. A license failure is logged
                // but never requests a release.
                itemStatusAvailable = resultCode.ResultCodeAsError == ElleLixError.ElleLixErrorNone;

                if (resultCode.ResultCodeAsError != ElleLixError.ElleLixErrorNone)
                {
                    if (resultCode.ResultCodeAsError == ElleLixError.ElleLixSessionLicenseFailure)
                    {
                        string errorMessage = resultCode.ErrorMessages == null || string.IsNullOrEmpty(resultCode.ErrorMessages[0]) ? string.Empty : resultCode.ErrorMessages[0];
                        string infoMessage = resultCode.InformationMessages == null || string.IsNullOrEmpty(resultCode.InformationMessages[0]) ? string.Empty : resultCode.InformationMessages[0];
                        Diagnostics.Logger.LogWarning(() => string.Format(ASBIDataProviderResources.Culture, ASBIDataProviderResources.ID_ADD_MONITED_ITEMS_TO_SUB_ERR_LIC, items.Length, subscriptionId, errorMessage, infoMessage));
                    }
                    else
                    {
                        releaseConnection = IsReConnectionRequired(ref resultCode);
                        Diagnostics.Logger.LogWarning(() => string.Format(ASBIDataProviderResources.Culture, ASBIDataProviderResources.ID_ADD_MONITED_ITEMS_TO_SUB_ERR, items.Length, subscriptionId, resultCode.ResultCodeAsError, resultCode.ResultCodeAsError));
                    }
                }
            }
            catch (CommunicationException ce)
            {
                Diagnostics.Logger.LogCustom(Diagnostics.Logger.ConnectionCategory, () => ce.ToString());
                releaseConnection = true;
            }
            catch (Exception e)
            {
                Diagnostics.Logger.LogWarning(() => e.ToString());
            }

            return itemStatusAvailable;
        }

        /// <summary>
        /// Internal method for setting the state of subscriptions.
        /// </summary>
        /// <param name="subscriptionId">The subscription identifier.</param>
        /// <param name="newState">Boolean indicating whether becomes enable or disable.</param>
        /// <param name="releaseConnection">Perissible to release the connection.</param>
        /// <returns><c>true</c> if successful.</returns>
        private bool SetSubscriptionStateInternal(long subscriptionId, Variant newState, out bool releaseConnection)
        {
            releaseConnection = false;
            bool result = false;
            if (!this.CheckConnectStatus("SetSubscriptionStateInternal"))
            {
                return false;
            }

            try
            {
                var resultCode = this.dataProvider.SetSubscriptionState(subscriptionId, newState, (int)NotificationType.Normal);
                // The return value follows resultCode.Success, while the logging below is driven
                // by ResultCodeAsError.
                result = resultCode.Success;
                if (resultCode.ResultCodeAsError != ElleLixError.ElleLixErrorNone)
                {
                    if (resultCode.ResultCodeAsError == ElleLixError.ElleLixSessionLicenseFailure)
                    {
                        string errorMessage = resultCode.ErrorMessages == null || string.IsNullOrEmpty(resultCode.ErrorMessages[0]) ? string.Empty : resultCode.ErrorMessages[0];
                        string infoMessage = resultCode.InformationMessages == null || string.IsNullOrEmpty(resultCode.InformationMessages[0]) ? string.Empty : resultCode.InformationMessages[0];
                        Diagnostics.Logger.LogWarning(() => string.Format(ASBIDataProviderResources.Culture, "Error {0} or Info {1} occured while changing the subscription group {2} state ", errorMessage, infoMessage, subscriptionId));
                    }
                    else
                    {
                        releaseConnection = IsReConnectionRequired(ref resultCode);
                        Diagnostics.Logger.LogWarning(() => string.Format(ASBIDataProviderResources.Culture, "Error {0} occured while changing the subscription group {1} state ", resultCode.ResultCodeAsError, subscriptionId));
                    }
                }
            }
            catch (CommunicationException ce)
            {
                Diagnostics.Logger.LogCustom(Diagnostics.Logger.ConnectionCategory, () => ce.ToString());
                releaseConnection = true;
            }
            catch (Exception e)
            {
                Diagnostics.Logger.LogWarning(() => e.ToString());
            }

            return result;
        }

        private void GetIDataProvider()
        {
            // A connected provider is kept as is. A disconnected one that is not null is also kept
            // for SyncConnect to reconnect. A new client is created only when the field is null.
            if (this.dataProvider != null && this.dataProvider.Connected)
            {
                return;
            }
            
            try
            {
                if (this.dataProvider == null)
                {
                    this.dataProvider = CreateNewDataProvider(this.ConnectionString);
                }
            }
            catch (Exception e)
            {
                // If construction throws, the error is logged and the provider stays null, and
                // SyncConnect then returns false.
                Diagnostics.Logger.LogWarning(() => e.ToString());
            }
        }

        private bool SyncReconnect()
        {
            Diagnostics.Logger.LogCustom(Diagnostics.Logger.ConnectionCategory, () => string.Format("Connection to {0} was lost. Start reconnecting...", this.ConnectionString));

            // Under one write lock, a provider that is present but disconnected is released first,
            // which raises Disconnected if it had connected. SyncConnect then creates and connects
            // a fresh client. The recursive lock allows the nested lock calls both methods make.
            this.dataProviderLockObject.EnterWriteLock();
            try
            {
                if (this.dataProvider != null && !this.dataProvider.Connected)
                {
                    this.ReleaseConnection();
                }

                return this.SyncConnect();
            }
            finally
            {
                this.dataProviderLockObject.ExitWriteLock();
            }
        }

        public void AsyncConnect()
        {
            // Set before the task starts, so IsConnectionInProgress is already true when this
            // method returns and StartReconnection holds off.
            this.connectionInProgress = true;
            // LongRunning asks for a dedicated thread, since connecting can block for a long time.
            // All exceptions are caught inside, so the task itself does not fault.
            this.connectionInProgressTask = Task.Factory.StartNew(() =>
            {
                try
                {
                    if (this.SyncConnect())
                    {
                        this.Connected?.Invoke(this, null);
                    }
                }
                catch (Exception e)
                {
                    Diagnostics.Logger.LogWarning(() => $"Failed to make IData connection to {this.ConnectionString}. Exception: {e.Message}  StackTrace :  {e.StackTrace}");
                }
                finally
                {
                    this.connectionInProgress = false;
                    this.connectionInProgressTask = null;
                }
            }, TaskCreationOptions.LongRunning);
        }

        public bool SyncConnect()
        {
            try
            {
                // The validity check runs before the lock is taken, so an invalid string returns
                // false without creating a provider.
                if (this.IsInvalidSubscription)
                {
                    Diagnostics.Logger.LogCustom(Diagnostics.Logger.ConnectionCategory, () => $"Connection string '{this.ConnectionString}' is invalid and will not attempt to establish connection.");
                    return false;
                }

                var errorMessage = string.Empty;
                this.dataProviderLockObject.EnterWriteLock();
                try
                {
                    this.GetIDataProvider();

                    if (this.dataProvider != null)
                    {
                        // An already connected provider is not reconnected, and the method just
                        // returns true.
                        if (!this.dataProvider.Connected)
                        {
                            // Maintain persistent log for analyze.
                            Diagnostics.Logger.LogCustom(Diagnostics.Logger.ConnectionCategory, () => $"Start connecting to: {this.ConnectionString}");

                            // the connection string in this case is an ASB connection string 
                            var success = dataProvider.Connect(out errorMessage);
                            // The outcome is judged by Connected after the call. errorMessage is
                            // used only in the failure warning.
                            if (this.dataProvider.Connected)
                            {
                                this.connectionId.Id = this.dataProvider.ConnectionID;
                                this.previousConnected = true;

                                Diagnostics.Logger.LogInfo(() => string.Format(ASBIDataProviderResources.Culture, ASBIDataProviderResources.ID_CONNECTION_ESTABLISHED, this.ConnectionString, this.connectionId.Id));
                                // The keep-alive timer is started only for external connections.
                                // StartKeepAliveTimer creates it at most once per instance.
                                if (this.dataProvider.IsExternalConnection)
                                {
                                    this.StartKeepAliveTimer();
                                }
                            }
                            else
                            {
                                Diagnostics.Logger.LogWarning(() => string.Format(ASBIDataProviderResources.Culture, ASBIDataProviderResources.ID_CONNECTION_FAILED, this.ConnectionString, errorMessage));
                            }
                        }

                        return this.dataProvider.Connected;
                    }    
                }
                finally
                {
                    this.dataProviderLockObject.ExitWriteLock();
                }
            }
            catch (Exception e)
            {
                Diagnostics.Logger.LogWarning(() => string.Format(
                    ASBIDataProviderResources.Culture,
                    ASBIDataProviderResources.ID_CAUGHT_EXCEPTION_COMMON,
                    "SyncConnect",
                    e));
            }

            // Reached when a provider could not be created or when an exception was logged.
            return false;
        }

        private void StartKeepAliveTimer()
        {
            // Double-checked creation locked on this. The timer outlives provider releases and
            // reconnects, and its callback checks for a connected provider on each tick.
            if (this.keepAliveTimer == null)
            {
                lock (this)
                {
                    if (this.keepAliveTimer == null)
                    {
                        // The first tick comes 25000 ms after creation and then every 25000 ms.
                        // The instance is passed as state, but the callback uses this.
                        this.keepAliveTimer = new System.Threading.Timer(this.KeepAliveTimerCallback, this, KeepAliveTimeInterval, KeepAliveTimeInterval);
                    }
                }
            }
        }

        private void KeepAliveTimerCallback(object stateObj)
        {
            // Skips the tick instead of waiting while a writer (connect, disconnect or release)
            // holds the lock, so timer threads never block behind a connect.
            if (!this.dataProviderLockObject.TryEnterReadLock(0))
            {
                return;
            }

            try
            {
                // The session is pinged only when it is connected and the connection string is
                // still valid.
                if (this.dataProvider != null && this.IsConnected && !this.IsInvalidSubscription)
                {
                    try
                    {
                        // Each successful ping is followed by UpdateStatus, which decides whether
                        // this tick also queries the connection status.
                        this.dataProvider.KeepAlive(this.connectionId);
                        this.UpdateStatus();
                    }
                    catch (CommunicationException)
                    {
                        // Whether we downgrade this exception to just a KeepAliveFailure is a matter of opinion.
                        // Every other ASB V3 call that encounters a CommunicationException will register that the
                        // connection needs to be reset, though.  Because of this, and the likelihood that
                        // KeepAlive calls are already made more frequently than they are needed, we will follow suit
                        // with our other ASB V3 calls.
                        return;
                    }
                    catch (Exception e)
                    {
                        // Other failures, including an unexpected status value type in
                        // UpdateStatus, are logged as errors, and the timer keeps running.
                        Diagnostics.Logger.LogError(() => e.ToString());
                    }
                }
            }
            finally
            {
                this.dataProviderLockObject.ExitReadLock();
            }
        }

        private void UpdateStatus()
        {
            // Each call adds 25000 ms. Ticks 1 to 11 reach 275000 and skip the query, and tick 12
            // reaches 300000, queries, and resets the count. While the status is
            // LicenseInitializing, every tick queries.
            if ((this.timeElapsedSinceGetStatus += DataConnection.KeepAliveTimeInterval) >= DataConnection.GetStatusTimeInterval
                || this.connectionStatus == ConnectionStatus.LicenseInitializing)
            {
                var propertyName1 = "ConnectionStatus";
                var propertyName2 = "ConnectionStatusExpiry";
                var resultCode = this.dataProvider.GetStatus(new[] { propertyName1, propertyName2 }, out NamedValue[] namedValues);
                this.timeElapsedSinceGetStatus = 0;
                if (resultCode.Success)
                {                  
                    // Only the first requested property is read. Its Item is unboxed as uint, so
                    // any other boxed type throws InvalidCastException, which the keep-alive
                    // callback logs.
                    var status = (ConnectionStatus)(int)(uint)namedValues[0].Value.Item;
                    if (status != this.connectionStatus)
                    {
                        // The shared flag is true only while the event is published, and false
                        // afterwards. The next publish success message is therefore logged again
                        // after any status change.
                        if (this.connectionStatus != ConnectionStatus.LicenseInitializing)
                        {
                            isPublishDemoLogged = true;
                        }
                        this.connectionStatus = status;
                        // Subscribers receive the connection string and the integer status. With
                        // no aggregator resolved, nothing is published, but the new status is
                        // still stored.
                        this.ClientAggregationService?.PublishEvent(this.ConnectionString, (int)status);
                        isPublishDemoLogged = false;
                    }
                }
            }         
        }

        public IClientEventAggregator ClientAggregationService
        {
            get
            {
                // Lazy resolution from the host dependency resolver with double-checked locking on
                // this. A missing service stays null and is looked up again on the next access.
                if (this.clientAggregatorService == null)
                {
                    lock (this)
                    {
                        if (this.clientAggregatorService == null)
                        {
                            this.clientAggregatorService = ElleLix.Client.HostConfig.HostConfiguration.DependencyResolver?.GetService(typeof(IClientEventAggregator)) as IClientEventAggregator;
                        }
                    }
                }

                return this.clientAggregatorService;
            }
        }

        private void StartReconnection()
        {
            // These checks run without a lock: an attempt or an initial connect is already
            // running, or the connection string is invalid.
            if (this.isReconnecting || this.IsConnectionInProgress)
            {
                return;
            }

            if (this.IsInvalidSubscription)
            {
                return;
            }

            // try to acquire lock for this worker thread
            if (!System.Threading.Monitor.TryEnter(this))
            {
                return;
            }

            try
            {
                // Rechecked under the monitor, because another thread may have started an attempt
                // or restored the connection since the first check.
                if (this.isReconnecting || this.IsConnected)
                {
                    return;
                }

                // Start reconnecting if the last reconnect try passed more than ReconnectionPeriod 
                if ((TimeProvider.Now - this.lastReconnectionTried).TotalMilliseconds < ReconnectionPeriod)
                {
                    return;
                }

                this.isReconnecting = true;
                Task.Factory.StartNew(
                    () =>
                        {
                            try
                            {
                                if (this.SyncReconnect())
                                {
                                    if (this.Reconnected != null)
                                    {
                                        this.Reconnected(this, null);
                                    }

                                    this.reconnectionRetryCount = 0;
                                    ReconnectionPeriod = FastReconnectionPeriod;
                                }
                                else
                                {
                                    // After the sixth consecutive failure (6 > 5) the period
                                    // becomes 30000 ms for every instance. A success resets both
                                    // the count and the period.
                                    this.reconnectionRetryCount = this.reconnectionRetryCount + 1;

                                    // Retry pivot point, retry slower
                                    if (this.reconnectionRetryCount > ReconnectionCount)
                                    {
                                        ReconnectionPeriod = SlowReconnectionPeriod;
                                    }
                                }
                            }
                            finally
                            {
                                // Stamped when the attempt ends, whether it succeeded or failed,
                                // so throttling starts from completion.
                                this.lastReconnectionTried = TimeProvider.Now;
                                this.isReconnecting = false;
                            }
                        });
            }
            catch (Exception)
            {               
                // If the task cannot be started, the flag is cleared so a later call can try
                // again.
                this.isReconnecting = false;
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }

        public void CheckConnection()
        {
            // Entry point for polling. It only schedules a background reconnect, subject to
            // StartReconnection's throttling, and returns at once.
            if (!this.IsConnected)
            {
                this.StartReconnection();
            }
        }

        public bool SyncDisconnect()
        {
            var result = false;

            // A deliberate disconnect under the write lock. It disposes and clears the provider
            // and clears previousConnected, so Disconnected is not raised. The keep-alive timer
            // keeps running and skips its work while there is no provider.
            this.dataProviderLockObject.EnterWriteLock();
            try
            {
                // Uses the quiet form of CheckConnectStatus, so disconnecting an unconnected
                // instance does not log a no-connection message.
                if (!this.CheckConnectStatus("SyncDisconnect", false))
                {
                    return false;
                }

                if (this.dataProvider == null || !this.dataProvider.Connected)
                {
                    // no need to throw an exception if this is called (possibly during shutdown).  It is non-recoverable.
                    Diagnostics.Logger.LogCustom(Diagnostics.Logger.ConnectionCategory, () => $"Will not attempt to disconnect from '{this.ConnectionString}'. Connection has not been established, or already disconnected.");
                    return false;
                }

                this.dataProvider.Disconnect();
                
                this.dataProvider.Dispose();
                this.dataProvider = null;
                this.previousConnected = false;

                Diagnostics.Logger.LogInfo(() => string.Format(ASBIDataProviderResources.Culture, ASBIDataProviderResources.ID_DISCONNECTED, this.ConnectionString, this.connectionId.Id));

                result = true;
            }
            catch (Exception e)
            {
                // no need to throw an exception if this is called (possibly during shutdown).  It is non-recoverable.
                Diagnostics.Logger.LogCustom(Diagnostics.Logger.ConnectionCategory, () => e.ToString());
                // Any exception is logged in the connection category and reported as false. The
                // provider may still be set in that case.
                result = false;
            }
            finally
            {
                this.dataProviderLockObject.ExitWriteLock();
            }

            return result;
        }

        /// <summary>
        /// Returns whether a provider exists and reports Connected. The no-connection message is
        /// logged only when logging is requested and the connection string is valid, so an invalid
        /// string does not flood the log on every retried call.
        /// </summary>
        private bool CheckConnectStatus(string methodName, bool logMessage = true)
        {
            var result = false;
            if (this.dataProvider != null)
            {
                result = this.dataProvider.Connected;
            }

            if (!result && logMessage && !this.IsInvalidSubscription)
            {
                // Only log if connection string is valid, otherwise call will be retried vigourously and flood the log
                Diagnostics.Logger.LogInfo(() => string.Format(ASBIDataProviderResources.Culture, ASBIDataProviderResources.ID_NO_CONNECTION_ERR, methodName));
            }

            return result;
        }

        private ElleLixResult ProviderWrite(ItemIdentity item, WriteValue value, uint localWriteHandle, out ItemStatus[] status)
        {
            var archResult = ElleLixResult.MakeGoodResult();
            status = null;

            // Three paths. With no UserAuthentication service, a plain Write is made. With the
            // service but no logged-on user or an empty user name, a plain Write is also made.
            // Otherwise WriteUser sends the current user's token. All three paths pass the
            // connection id and the write handle.
            if (this.UserAuthentication != null)
            {
                if (this.UserAuthentication.CurrentLoggedOnUserToken == null ||
                    string.IsNullOrEmpty(this.UserAuthentication.CurrentLoggedOnUserToken.UserName))
                {
                    // a hack, if ascii empty char used, write won't succeed, so will just use the normal write, even though 
                    // is ignored. 
                    archResult = this.dataProvider.Write(out status, connectionId, new[] { item }, new[] { value }, localWriteHandle);
                }
                else
                {
                    // fix - needs to use this, so without it then OPC does not work at all.
                    archResult = this.dataProvider.WriteUser(out status, connectionId, new[] { item }, new[] { value }, ToASBUserToken(this.UserAuthentication.CurrentLoggedOnUserToken), localWriteHandle);
                }
            }
            else
            {
                archResult = this.dataProvider.Write(out status, connectionId, new[] { item }, new[] { value }, localWriteHandle);
            }

            return archResult;
        }

        private void UpdateWriteStatus(VTS newVTS, WriteValue value, IExternalDataReference externalReference, int elementIndex, uint localWriteHandle, SynchronizationContext uiConext)
        {
            // The pending status starts as Good. A reference whose Status byte is below
            // (byte)StatusSettingType.Good carries its own lower status type into the pending
            // status instead.
            StatusSettingType pendingStatusType = StatusSettingType.Good;
            if (externalReference.Status < (byte)StatusSettingType.Good)
            {
                pendingStatusType = (StatusSettingType)(byte)externalReference.Status;
            }

            // Without StatusHelper.QualityStatus the literal 2 is used.
            newVTS.WriteStatus = StatusHelper.QualityStatus != null ? StatusHelper.QualityStatus.GetStatusFromStatusType(pendingStatusType) : 2;
            // The UI context falls back to the calling thread's SynchronizationContext, which is
            // null on threads that have none.
            var item = new WritePendingItem()
            {
                UIContext = uiConext ?? SynchronizationContext.Current,
                VTS = newVTS,
                WriteDataComment = value.Comment,
                ItemReference = externalReference,
                ElementIndex = elementIndex
            };

            // Registered under the same handle as the writeStatusMap entry, so WriteInternal can
            // remove both records when the provider rejects the write.
            this.asyncWriteProcessor.UpdateWritePendingMap(localWriteHandle, item);
        }

        private void LogWrittenData(VTS newVTS, string reference)
        {
            // Tracing happens only when the static DiagnosticsEnable switch is on, so the string
            // conversion is otherwise skipped.
            if (DiagnosticsEnable)
            {
                var logValue = string.Empty;
                try
                {
                    // The cast fails for values that are not ElleLix.Client.RuntimeData.Value,
                    // and the log then shows an empty value.
                    logValue = ((ElleLix.Client.RuntimeData.Value)newVTS.ValueInternal).ValueAsString;
                }
                catch (Exception)
                {
                    // intentionally left empty
                }

                Diagnostics.Logger.LogTrace(() => string.Format("Value '{0}' has been written to reference {1}. Connection: {2}.", logValue, reference, this.connectionId.Id));
            }
        }

        public bool ActivateUser(UserToken userToken)
        {
            // A null token makes no provider call. The method returns true in every case, and it
            // takes no lock.
            if (userToken != null)
            {
                Diagnostics.Logger.LogCustom(Diagnostics.Logger.ConnectionCategory, () => $"ActivateUser to: {this.ConnectionString}");
                var asbToken = ToASBUserToken(userToken);
                this.dataProvider.ActivateUser(asbToken);                
            }          

            return true;
        }

        public long CreateSubscription(bool initialConnection = true)
        {
            long subscriptionId = InvalidSubscriptionId;
            // With initialConnection true, it connects first if needed and returns -1 when that
            // fails. With false, it skips the connect attempt, and SyncAddSubscription returns -1
            // if there is no connection.
            if (!initialConnection || this.IsConnected || this.SyncConnect())
            {
                var releaseConnection = false;
                this.dataProviderLockObject.EnterReadLock();
                try
                {
                    subscriptionId = this.SyncAddSubscription(out releaseConnection);
                }
                finally
                {
                    // Inside the finally block the read lock is exited before ReleaseConnection is
                    // called, keeping the order the write lock requires.
                    this.dataProviderLockObject.ExitReadLock();

                    if (releaseConnection)
                    {
                        ReleaseConnection();
                    }
                }
            }
            return subscriptionId;
        }

        /// <summary>
        /// Adds the subscription to the ASB Service
        /// </summary>
        /// <param name="releaseConnection">Perissible to release the connection.</param>
        /// <returns> Returns the handle if subscription is added successfully otherwise returns -1</returns>
        private long SyncAddSubscription(out bool releaseConnection)
        {
            releaseConnection = false;
            long subscriptionId = InvalidSubscriptionId;
            if (!this.CheckConnectStatus("SyncAddSubscription"))
            {
                return subscriptionId;
            }

            try
            {
                // Subscriptions use Normal notification and the same 100 ms interval as their
                // items.
                var result = this.dataProvider.CreateSubscription(
                    out subscriptionId,
                    connectionId,
                    (int)NotificationType.Normal, 
                    DataProviderSampleInterval);
                // A provider success that still reports id -1 is treated as a failure, and the
                // method returns -1.
                if (result.ResultCodeAsError != ElleLixError.ElleLixErrorNone || subscriptionId == InvalidSubscriptionId)
                {
                    subscriptionId = InvalidSubscriptionId;
                    Diagnostics.Logger.LogWarning(() => string.Format(ASBIDataProviderResources.Culture, ASBIDataProviderResources.ID_ADD_SUBSCRIPTION_ERR, result.ResultCodeAsError));
                }
            }
            catch (CommunicationException ce)
            {
                Diagnostics.Logger.LogCustom(Diagnostics.Logger.ConnectionCategory, () => ce.ToString());
                releaseConnection = true;
            }
            catch (Exception e)
            {
                Diagnostics.Logger.LogWarning(() => string.Format(ASBIDataProviderResources.Culture, ASBIDataProviderResources.ID_CAUGHT_EXCEPTION_COMMON, "SyncAddSubscription",  e));
            }

            return subscriptionId;
        }

        /// <summary>
        /// Deletes specified subscription for this subscriber.
        /// </summary>
        /// <param name="subscriptionId"> The subscription identifier. </param>
        /// <returns>
        /// Returns true if subscription is deleted successfully.
        /// </returns>
        public bool SyncDeleteSubscription(long subscriptionId)
        {
            // InvalidSubscriptionId returns false at once. A disposed instance (null lock) also
            // returns false.
            if (subscriptionId == InvalidSubscriptionId)
            {
                return false;
            }

            var releaseConnection = false;
            var result = false;
            if (this.dataProviderLockObject != null)
            {
                this.dataProviderLockObject.EnterReadLock();
                try
                {
                    result = SyncDeleteSubscriptionInternal(subscriptionId, out releaseConnection);
                }
                finally
                {
                    this.dataProviderLockObject.ExitReadLock();
                }

                if (releaseConnection)
                {
                    ReleaseConnection();
                }
            }

            return result;
        }

        /// <summary>
        /// Internal method for deleting the subscription.
        /// </summary>
        /// <param name="subscriptionId">The subscription identifier.</param>
        /// <param name="releaseConnection">Perissible to release the connection.</param>
        /// <returns><c>true</c> if successful.</returns>
        private bool SyncDeleteSubscriptionInternal(long subscriptionId, out bool releaseConnection)
        {
            releaseConnection = false;
            var releaseDataProvider = false;
            // An invalid connection string returns false even while connected, and no provider
            // call is made.
            if (!this.CheckConnectStatus("SyncDeleteSubscription") || this.IsInvalidSubscription)
            {
                return false;
            }

            var result = false;
            if (this.dataProvider != null && this.dataProvider.Connected)
            {
                try
                {
                    var resultCode = this.dataProvider.DeleteSubscription(connectionId, subscriptionId);
                    if (resultCode.ResultCodeAsError != ElleLixError.ElleLixErrorNone)
                    {
                        Diagnostics.Logger.LogWarning(() => string.Format(ASBIDataProviderResources.Culture, ASBIDataProviderResources.ID_DELSUBSCRIPTION_CLOSE_ERR, subscriptionId, resultCode.ResultCodeAsError, resultCode.ResultCodeAsError));
                        releaseDataProvider = IsReConnectionRequired(ref resultCode);
                    }

                    result = resultCode.ResultCodeAsError == ElleLixError.ElleLixErrorNone;
                }
                catch (CommunicationException ce)
                {
                    Diagnostics.Logger.LogCustom(Diagnostics.Logger.ConnectionCategory, () => ce.ToString());
                    releaseDataProvider = true;
                }
                catch (Exception e)
                {
                    Diagnostics.Logger.LogWarning(() => string.Format(ASBIDataProviderResources.Culture, ASBIDataProviderResources.ID_CAUGHT_EXCEPTION_COMMON, "SyncDeleteSubscription", e));
                }
            }
            else
            {
                // no need to throw an exception if this is called (possibly during shutdown).  It is non-recoverable.
                Diagnostics.Logger.LogTrace(() => string.Format("Will not attempt to delete subscription {0}. There is no connection to '{1}'.", subscriptionId, this.ConnectionString));
            }
            
            // The release decision is passed to the wrapper, which acts on it after leaving the
            // read lock.
            releaseConnection = releaseDataProvider;
            return result;
        }

        public ItemValue[] PublishUpdates(long subScriptionID, Dictionary<ulong, IExternalDataReference> referenceMap, CancellationToken cancellationToken)
        {
            // Cancellation is checked before publishing and before each item, and any cancellation
            // returns null rather than a partial array.
            if (cancellationToken.IsCancellationRequested)
            {
                return null;
            }

            MonitoredItemValue[] monitoredItemValues;
            ItemStatus[] itemStatus;

            // The boolean result is ignored. A busy lock, no connection, an error, or no values
            // all leave monitoredItemValues null, and the method then returns null.
            PublishUpdates(out itemStatus, out monitoredItemValues, subScriptionID);
            if (monitoredItemValues != null)
            {
                int length = monitoredItemValues.Length;
                var itemValues = new List<ItemValue>(length);

                for (int index = 0; index < length; index++)
                {
                    if (cancellationToken.IsCancellationRequested)
                    {
                        return null;
                    }

                    var monitoredItemValue = monitoredItemValues[index];
                    IExternalDataReference dataReference;

                    // Values whose id is not in referenceMap are dropped. A null id is looked up
                    // as 0, the InvalidSubscriptionItemId value.
                    if (referenceMap.TryGetValue(monitoredItemValue.Item.Id ?? 0, out dataReference))
                    {
                        var vts = dataReference.ReferenceVTS;

                        // The value is converted into the reference's own VTS object, and that
                        // object is what the result carries.
                        DataConverter.MonitoredItemToVTS(monitoredItemValue, vts, dataReference.ReferenceString);

                        itemValues.Add(new ItemValue()
                        {
                            ID = monitoredItemValue.Item.Id,
                            Value = vts
                        });
                    }
                }

                return itemValues.ToArray();
            }

            return null;
        }

        public Boolean DeleteMonitoredItems(long subscriptionId, IExternalDataReference[] dataReferences, out ElleLix.RuntimeData.RuntimeDataContracts.ItemStatus[] status)
        {
            // To avoid compiler error “CS0177: Out parameter 'status' is unassigned” when returning
            status = null;
            // Converts the ASB status array into runtime-contract statuses, keeping only item id
            // and error code. When the provider gave no status, status stays null.
            var itemStatusAvailable = DeleteMonitoredItems(subscriptionId, dataReferences, out ItemStatus[] itemStatus);
            if (itemStatus != null)
            {
                int itemStatusLen = itemStatus.Length;
                ElleLix.RuntimeData.RuntimeDataContracts.ItemStatus[] dpItemStatus = new ElleLix.RuntimeData.RuntimeDataContracts.ItemStatus[itemStatusLen];

                for (int index = 0; index < itemStatusLen; index++)
                {
                    dpItemStatus[index] = new ElleLix.RuntimeData.RuntimeDataContracts.ItemStatus();
                    dpItemStatus[index].IdentityID = itemStatus[index].Item.Id;
                    dpItemStatus[index].ErrorCode = itemStatus[index].ErrorCode;
                }

                status = dpItemStatus;
            }

            return itemStatusAvailable;
        }

        public void Write(IExternalDataReference externalReference, VTS newVTS)
        {
            // Uses element index 0 and discards the returned status.
            this.Write(externalReference, newVTS, 0);
        }

        public WriteOperationStatus VerifiedWrite(IExternalDataReference externalReference, VTS writeValue, int elementIndex, UserCredential operatorUser, UserCredential VerifierUser, string comment = null)
        {
            // The tokens built below carry only user name and password, and every other token
            // field keeps its default.
            if (ReadOnlyConnection.Value)
            {
                Logger.LogTrace(() => string.Format(ASBIDataProviderResources.Culture, ASBIDataProviderResources.ID_WRITE_ERROR_READONLY));
                return WriteOperationStatus.WriteConnectionReadOnly;
            }

            UserToken operatorToken = new UserToken
            {
                UserName = operatorUser.UserName,
                Password = operatorUser.Password
            };

            UserToken verifierToken = new UserToken
            {
                UserName = VerifierUser.UserName,
                Password = VerifierUser.Password
            };

            return this.VerifiedWrite(externalReference, writeValue, elementIndex, operatorToken, verifierToken, comment);
        }

        public WriteOperationStatus SecuredWrite(IExternalDataReference externalReference, VTS writeValue, int elementIndex, UserCredential operatorUser, string comment = null)
        {
            // The read-only check happens before the token is built. Only user name and password
            // are copied into it.
            if (ReadOnlyConnection.Value)
            {
                Logger.LogTrace(() => string.Format(ASBIDataProviderResources.Culture, ASBIDataProviderResources.ID_WRITE_ERROR_READONLY));
                return WriteOperationStatus.WriteConnectionReadOnly;
            }

            UserToken token = new UserToken
            {
                UserName = operatorUser.UserName,
                Password = operatorUser.Password
            };

            return this.SecuredWrite(externalReference, writeValue, elementIndex, token, comment);
        }

        public void SetSecuredWrite(IExternalDataReference externalReference, VTS writeValue, int elementIndex, string userName, string password)
        {
            // Authenticates the user against the local authentication service through
            // CredentialAuthenticationManager, converts the token, and discards the result of the
            // write.
            UserToken token = UpdateUserToken(new CredentialAuthenticationManager(LdsLocalHost, new Collection<Uri>(), null).AuthenticateUser(userName, password));
            this.SecuredWrite(externalReference, writeValue, elementIndex, token);
        }

        public void SetVerifiedWrite(IExternalDataReference externalReference, VTS writeValue, int elementIndex, string operatorUserName, string operatorPassword, string verifierUserName, string verifierPassword)
        {
            // One authentication manager serves both users, and the verified write is sent without
            // a comment.
            CredentialAuthenticationManager authentication = new CredentialAuthenticationManager(LdsLocalHost, new Collection<Uri>(), null);

            UserToken opToken = UpdateUserToken(authentication.AuthenticateUser(operatorUserName, operatorPassword));
            UserToken verToken = UpdateUserToken(authentication.AuthenticateUser(verifierUserName, verifierPassword));

            this.VerifiedWrite(externalReference, writeValue, elementIndex, opToken, verToken, null);
        }

        private static UserToken UpdateUserToken(ElleLixServices.Contract.UserToken userToken)
        {
            // The password placed in the returned token is the value GetDefaultSolutionName writes
            // to its out parameter, not the password of the authenticated token.
            string pass;
            RegistryHandler.GetDefaultSolutionName(out pass);
            UserToken token = new UserToken
            {
                Encryption = userToken.Encryption,
                HostName = userToken.HostName,
                IdType = userToken.IdType,
                LocationId = userToken.LocationID,
                Password = pass,
            };

            // The SAML and X509 byte arrays are copied into new arrays, and null arrays stay null.
            if (userToken.SamlToken != null)
            {
                var length = userToken.SamlToken.Length;
                token.SamlToken = new byte[length];
                Array.Copy(userToken.SamlToken, token.SamlToken, length);
            }

            token.UserName = userToken.UserName;
            token.Validity = userToken.Validity;

            if (userToken.X509Certificate != null)
            {
                var length = userToken.X509Certificate.Length;
                token.X509Certificate = new byte[length];
                Array.Copy(userToken.X509Certificate, token.X509Certificate, length);
            }

            return token;
        }
        #endregion
    }
}
