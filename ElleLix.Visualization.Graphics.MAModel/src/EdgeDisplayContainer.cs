using ElleLix.Client.ContentHost.Impl;
using ElleLix.Client.HostConfig;
using ElleLix.Graphics.SkiaBounds;
using ElleLix.Visualization.Graphics.MACommon;
using ElleLix.Visualization.Graphics.Model;
using ElleLix.Visualization.Services.RuntimeData.ASBIdataProvider;
using ElleLix.Visualization.Services.RuntimeData.RuntimeDataSupport;
using ElleLix.Visualization.Services.RuntimeData.SubscriptionManager;
using ElleLix.Visualization.Services.RuntimeData.TableBase;
using System;
using System.Collections.Concurrent;
using System.Reflection;

namespace ElleLix.Visualization.Graphics.MAModel
{
    /// <summary>
    /// This is an extension of MADisplayContainer for the edge graphic cli usage.
    /// </summary>
    public class EdgeDisplayContainer : MADisplayContainer
    {
        /// <summary>
        /// MAEdgeDataClient UpdateItem method name.
        /// </summary>
        private const string EdgeDataClientUpdateItemMethodName = "UpdateItem";
        /// <summary>
        /// MAEdgeDataClient assembly name.
        /// </summary>
        private const string MAEdgeDataClientAssemblyName = "ElleLix.Visualization.Graphics.MAEdgeDataClient";
        /// <summary>
        /// MAEdgeDataClient Initialization type name.
        /// </summary>
        private const string EdgeDataClientInitTypeName = "ElleLix.Visualization.Graphics.MAEdgeDataClient.Initialization";
        /// <summary>
        /// MAEdgeDataClient Initialization Init method name.
        /// </summary>
        private const string EdgeDataClientInitMethodName = "Init";
        /// <summary>
        /// MAEdgeDataClient EdgeDataClient type name.
        /// </summary>
        private const string EdgeDataClientTypeName = "ElleLix.Visualization.Graphics.MAEdgeDataClient.EdgeDataClient";
        /// <summary>
        /// The edge data client's update item method.
        /// </summary>
        private static MethodInfo edgeDataClientUpdateItemMethod = null;
        /// <summary>
        /// The edge data client's init method.
        /// </summary>
        private static MethodInfo edgeDataClientInitMethod = null;
        /// <summary>
        /// Container map lock object.
        /// </summary>
        private static readonly object LockContainerMap = new object();
        /// <summary>
        /// Data client id lock object.
        /// </summary>
        private static readonly object LockNextDataClientId = new object();
        /// <summary>
        /// Next data client id.
        /// </summary>
        private static uint nextDataClientId = 0;
        /// <summary>
        /// Container map. Key is the data client id.
        /// </summary>
        private static ConcurrentDictionary<uint, EdgeDisplayContainer> containerMap = new ConcurrentDictionary<uint, EdgeDisplayContainer>();
        /// <summary>
        /// A Boolean value indicate whether the graphic cache manager clear unused graphic cache event has been subscribed.
        /// </summary>
        private static bool isClearGraphicCacheManagerSubscribed = false;
        /// <summary>
        /// The data client.
        /// </summary>
        private ElleLix.Visualization.Services.RuntimeData.ASBIdataProvider.IDataClient dataClient;
        /// <summary>
        /// The data client id.
        /// </summary>
        private uint dataClientId;

        /// <summary>
        /// Gets a unique data client id.
        /// </summary>
        public static uint NextDataClientId
        {
            // Ids run from 1 to uint.MaxValue and never 0. Once uint.MaxValue has been returned,
            // the next call resets the counter and returns 1 again. The lock keeps the check and
            // the increment atomic across threads.
            get
            {
                lock (LockNextDataClientId)
                {
                    if (nextDataClientId >= uint.MaxValue)
                    {
                        nextDataClientId = 0;
                    }

                    ++nextDataClientId;
                    return nextDataClientId;
                }
            }

        }

        /// <summary>
        /// Gets or sets a data client id.
        /// </summary>
        public uint DataClientId
        {
            get
            {
                return this.dataClientId;
            }

            set
            {
                this.dataClientId = value;
            }
        }

        /// <summary>
        /// Gets or sets the data client.
        /// </summary>
        public ElleLix.Visualization.Services.RuntimeData.ASBIdataProvider.IDataClient DataClient
        {
            get
            {
                return this.dataClient;
            }

            set
            {
                this.dataClient = value;
            }
        }

        /// <summary>
        /// Gets the edge data client's Initialization type's Init method.
        /// </summary>
        /// <returns>The edge data client's Initialization type's Init method.</returns>
        public static MethodInfo EdgeDataClientInitMethod
        {
            // Resolved by reflection on first use and cached. If the assembly, the type or the
            // method is missing, null is returned and the lookup is tried again on the next
            // access.
            get
            {
                try
                {
                    if (edgeDataClientInitMethod == null)
                    {
                        Assembly edgeDataClientAssembly = AppDomain.CurrentDomain.Load(MAEdgeDataClientAssemblyName);
                        if (edgeDataClientAssembly == null)
                        {
                            MADiagnostics.LogWarning("Couldn't find assembly MAEdgeDataClient.");
                            return edgeDataClientInitMethod;
                        }

                        Type edgeDataClientInitType = edgeDataClientAssembly.GetType(EdgeDataClientInitTypeName);
                        if (edgeDataClientInitType == null)
                        {
                            MADiagnostics.LogWarning("Couldn't find type Initialization.");
                            return edgeDataClientInitMethod;
                        }

                        // Only an Init overload taking a single uint matches. Any other signature
                        // leaves the cached value null.
                        edgeDataClientInitMethod = edgeDataClientInitType.GetMethod(EdgeDataClientInitMethodName, new Type[] { typeof(uint) });
                    }

                    return edgeDataClientInitMethod;
                }
                catch (Exception except)
                {
                    // Load or lookup failures are logged and turned into the cached value, which
                    // is null if nothing was ever resolved.
                    MADiagnostics.LogError($"[EdgeDisplayContainer] Failed to call EdgeDataClientInitMethod. Message: {except.Message}");
                    MADiagnostics.LogTrace(except.StackTrace);
                    return edgeDataClientInitMethod;
                }
            }
        }

        /// <summary>
        /// Gets the edge data client's update item method.
        /// </summary>
        /// <returns>The edge data client's update item method.</returns>
        public static MethodInfo EdgeDataClientUpdateItemMethod
        {
            get
            {
                try
                {
                    if (edgeDataClientUpdateItemMethod == null)
                    {
                        Assembly edgeDataClientAssembly = AppDomain.CurrentDomain.Load(MAEdgeDataClientAssemblyName);
                        if (edgeDataClientAssembly == null)
                        {
                            MADiagnostics.LogWarning("Couldn't find assembly MAEdgeDataClient.");
                            return edgeDataClientUpdateItemMethod;
                        }

                        Type edgeDataClientType = edgeDataClientAssembly.GetType(EdgeDataClientTypeName);
                        if (edgeDataClientType == null)
                        {
                            MADiagnostics.LogWarning("Couldn't find type EdgeDataClient.");
                            return edgeDataClientUpdateItemMethod;
                        }

                        // Only UpdateItem(IDataClient, string, ExpressionData) matches. It must be
                        // static, because WriteReference invokes it with a null target.
                        edgeDataClientUpdateItemMethod = edgeDataClientType.GetMethod(
                            EdgeDataClientUpdateItemMethodName,
                            new Type[] { typeof(ElleLix.Visualization.Services.RuntimeData.ASBIdataProvider.IDataClient), typeof(String), typeof(ExpressionData) });
                    }

                    return edgeDataClientUpdateItemMethod;
                }
                catch (Exception except)
                {
                    MADiagnostics.LogError($"[MADisplayContainer] Failed to call EdgeDataClientUpdateItemMethod. Message: {except.Message}");
                    MADiagnostics.LogTrace(except.StackTrace);
                    return edgeDataClientUpdateItemMethod;
                }
            }
        }

        /// <summary>
        /// Try to get an edge display container from the container map based on the key.
        /// </summary>
        /// <param name="mapKey">The given key.</param>
        /// <param name="mapValue">Output parameter, which contains the matched edge display container.</param>
        public static void TryGetValueFromContainerMap(uint mapKey, out EdgeDisplayContainer mapValue)
        {
            // mapValue is null when the id is not registered.
            containerMap.TryGetValue(mapKey, out mapValue);
        }

        /// <summary>
        /// Add or update a record in the container map.
        /// </summary>
        /// <param name="mapKey">The key. This is the data client id.</param>
        /// <param name="mapValue">The value. This is the edge display container.</param>
        public static void AddOrUpdateContainerMap(uint mapKey, EdgeDisplayContainer mapValue)
        {
            // The lock serializes adds against removes. On an existing key the entry is replaced
            // by the new container, so a reused id maps to the latest one.
            lock (LockContainerMap)
            {
                containerMap.AddOrUpdate(mapKey, mapValue, (UInt32 oldkey, EdgeDisplayContainer oldvalue) => mapValue);
            }
        }

        /// <summary>
        /// Try to remove a record from the container map based on the key.
        /// </summary>
        /// <param name="mapKey">The given key.</param>
        public static void TryRemoveContainerMap(uint mapKey)
        {
            EdgeDisplayContainer removedValue = null;
            lock (LockContainerMap)
            {
                // Removing an id that is not present does nothing.
                containerMap.TryRemove(mapKey, out removedValue);
            }
        }

        /// <summary>
        /// Receives a reference data change callback from the Edge daemon.
        /// </summary>
        /// <param name="expressionData">Reference data changed.</param>
        public void ReferenceDataChange(ExpressionData expressionData)
        {
            // Throws when no subscriber is set, so callers of this callback must handle
            // InvalidOperationException.
            if (this.Subscriber == null)
            {
                MADiagnostics.LogError("Display container doesn't have subscriber.");
                throw new InvalidOperationException("Display container doesn't have subscriber.");
            }

            this.Subscriber.OnReferenceDataChange(expressionData);
        }

        /// <summary>
        /// Executes the SubscribeReference on displayContainer by forwording the call.
        /// </summary>
        /// <param name="referenceName">The reference name of the tag to subscribe to for bidirectional.</param>
        /// <returns>Read result in true or false.</returns>
        public override bool SubscribeReference(string referenceName)
        {
            // Always reports success; this override makes no subscription.
            return true;
        }

        /// <summary>
        /// Execute the WriteReference on displayContainer by forwording the call.
        /// </summary>
        /// <param name="referenceName">The reference name of the tag to write to.</param>
        /// <param name="dataToWrite">The data to be written.</param>
        /// <returns>Write result.</returns>
        public override WriteOperationResult WriteReference(string referenceName, ExpressionData dataToWrite)
        {
            MADiagnostics.LogTrace("WriteReference starts");
            try
            {
                MethodInfo edgeDataClientUpdateItemMethod = EdgeDataClientUpdateItemMethod;
                // A missing UpdateItem is reported as a failed write rather than thrown.
                if (edgeDataClientUpdateItemMethod == null)
                {
                    MADiagnostics.LogWarning("Couldn't find edge data client EdgeDataClient's UpdateItem method.");
                    MADiagnostics.LogTrace("WriteReference ends");
                    return new WriteOperationResult(false, DiagnosticsResources.FailedToWriteReference);
                }

                // Exceptions thrown inside UpdateItem arrive wrapped in TargetInvocationException.
                // They are caught below and reported as a failed write.
                edgeDataClientUpdateItemMethod.Invoke(null, new object[] { this.dataClient, referenceName, dataToWrite });

                MADiagnostics.LogTrace("WriteReference ends");
                // Success here means only that UpdateItem returned without throwing.
                return new WriteOperationResult(true, DiagnosticsResources.SucceedToWriteReference);
            }
            catch (Exception except)
            {
                MADiagnostics.LogError($"Failed to call WriteReference. Message: {except.Message}");
                MADiagnostics.LogTrace(except.StackTrace);

                MADiagnostics.LogTrace("WriteReference ends");
                return new WriteOperationResult(false, DiagnosticsResources.FailedToWriteReference);
            }
        }

        /// <summary>
        /// Initializes a new instance of the EdgeDisplayContainer class.
        /// </summary>
        /// <param name="boundCalculator">BoundsCalculator for TextML based object.</param>
        public EdgeDisplayContainer(IBoundsCalculator boundCalculator)
            : base(boundCalculator)
        {
            // A handler is added for every instance, so at exit the host configuration's Dispose
            // runs once for each container constructed.
            AppDomain.CurrentDomain.ProcessExit += (s, e) =>
            {
                HostConfiguration.Instance?.Dispose();
            };

            // The id is taken before Init so that the edge client, the container map and the base
            // Load all share the same key.
            uint dataClientId = NextDataClientId;
            MethodInfo edgeDataClientInitMethod = EdgeDataClientInitMethod;
            if (edgeDataClientInitMethod == null)
            {
                // The constructor fails when the edge client cannot be resolved. The id taken
                // above is then consumed but never registered.
                throw new NotImplementedException("Couldn't find edge data client Initialization's Init method.");
            }

            // Init gets the id and must be static, because it is invoked with a null target. A
            // return value that does not implement IDataClient throws InvalidCastException here.
            ElleLix.Visualization.Services.RuntimeData.ASBIdataProvider.IDataClient dataClient = (ElleLix.Visualization.Services.RuntimeData.ASBIdataProvider.IDataClient)edgeDataClientInitMethod.Invoke(
                null,
                new object[] { dataClientId });
            this.dataClientId = dataClientId;
            this.DataClient = dataClient;
            // The container is registered only after Init has returned, so a map entry always
            // follows a completed Init call.
            AddOrUpdateContainerMap(dataClientId, this);
        }

        /// <summary>
        /// Load the given graphic.
        /// </summary>
        /// <param name="graphicCacheManager">Contains cached graphic information.</param>
        /// <param name="fileName">The graphic file name to be loaded.</param>
        protected override void ContainerLoad(ElleLix.Visualization.Graphics.Common.IGraphicCacheManager graphicCacheManager, string fileName)
        {
            // This static flag makes the cache-clearing exit handler get added once per process,
            // not once per container.
            if (!isClearGraphicCacheManagerSubscribed)
            {
                AppDomain.CurrentDomain.ProcessExit += (s, args) =>
                {
                    ClearGraphicCacheManager();
                };

                isClearGraphicCacheManagerSubscribed = true;
            }

            // This id is the same key used in the container map and in RemoveInprocDataProvider on
            // dispose.
            base.Load(graphicCacheManager, fileName, this.dataClientId);
        }

        /// <summary>
        /// Clear graphic cache manager.
        /// </summary>
        private static void ClearGraphicCacheManager()
        {
            // The as-cast yields null when the instance is of another type, and then nothing is
            // disposed.
            var graphicCacheManager = Controller.GraphicCacheManager.GetInstance(ContentHost.Instance) as Controller.GraphicCacheManager;
            if (graphicCacheManager != null)
            {
                ((ElleLix.Client.CommonCore.Disposable)graphicCacheManager).Dispose();
            }
        }

        /// <summary>
        /// Destroy unmanaged resources.
        /// </summary>
        /// <param name="disposing">A boolean indicating whether manu resources are being released.</param>
        protected override void OnDispose(bool disposing)
        {
            // Call the parent class's code to clean up resources.
            base.OnDispose(disposing);

            // Base cleanup runs first. The data client is only unregistered here, not disposed.
            if (this.dataClient != null)
            {
                this.DisposeDataClient();
            }
        }

        /// <summary>
        /// Dispose the data client.
        /// </summary>
        private void DisposeDataClient()
        {
            try
            {
                // The map entry is removed before the provider, so callbacks keyed by this id stop
                // resolving to this container. Failures are logged and not rethrown, so disposal
                // still completes.
                TryRemoveContainerMap(this.dataClientId);
                SubscriptionManager.Instance.RemoveInprocDataProvider("hmi", this.dataClientId);
            }
            catch (Exception except)
            {
                HandleException(except, "DisposeDataClient");
            }
        }
    }
}
