/*
 * Adapts an owned EdgeDataSource to the IDataClient contract, so the subscription layer can create
 * subscriptions, add or remove monitored items, publish changes and write values in process. Each
 * forwarding method calls the data source, converts the returned ElleLixError through
 * EdgeSubscriptionHelper.ToElleLixResult, and traces before and after the call. The connection-id
 * arguments are never passed on; writes carry the dataClientId set after construction instead.
 * Connect and Disconnect only toggle a flag that no other method checks. The static UpdateItem
 * lets outside code push a value for an "hmi:"-prefixed reference into the same data source.
 */
using System;
using System.Globalization;
using ElleLix.Client.CommonCore;
using ElleLix.Visualization.Graphics.MACommon;
using ElleLix.Visualization.Graphics.MAModel;
using ElleLix.Visualization.Services.RuntimeData.ASBIdataProvider;

namespace ElleLix.Visualization.Graphics.MAEdgeDataClient
{
    /// <summary>
    /// In-process data client that forwards subscription, publish and write calls to one owned
    /// EdgeDataSource and converts each ElleLixError it returns into an ElleLixResult. Reads,
    /// status queries, subscription state changes, user activation, and secured or verified writes
    /// return an error result without touching the data source.
    /// </summary>
    public class EdgeDataClient : Disposable,
                                  IDataClient
    {
        /// <summary>
        /// Sent to the data source with every write in place of the caller's connection id;
        /// Initialization sets it once, and it stays 0 if never assigned.
        /// </summary>
        public uint DataClientId
        {
            set { dataClientId = value; }
            get { return dataClientId; }
        }

        /// <summary>
        /// Generated once per instance by the field initializer and never changed afterwards.
        /// </summary>
        public Guid ConnectionID
        {
            get { return connectionID; }
        }
        public bool Connected
        {
            get { return connected; }
        }

        /// <summary>
        /// Always false: the data source is created and owned by this instance rather than reached
        /// over an external connection.
        /// </summary>
        public bool IsExternalConnection
        {
            get { return false; }
        }
        /// <summary>
        /// Disposes the owned data source and nulls the reference, so every forwarding method would
        /// dereference null afterwards; no calls may follow disposal.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                edgeDataSource.Dispose();
                edgeDataSource = null;
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Serves code that holds only the IDataClient interface. The cast throws
        /// InvalidCastException unless the instance is an EdgeDataClient. The first four characters
        /// are removed without being checked, so "hmi:Tank1.Level" becomes "Tank1.Level", while a
        /// name shorter than four characters throws ArgumentOutOfRangeException. Any exception is
        /// logged and rethrown unchanged.
        /// </summary>
        public static void UpdateItem(IDataClient dataClient, string referenceName, ExpressionData dataToWrite)
        {
            MADiagnostics.LogTrace("Calling public UpdateItem");
            try
            {
                EdgeDataClient edgeDataClient = (EdgeDataClient)dataClient;
                string prefix = "hmi:";
                string refWithoutPrefix = referenceName.Remove(0, prefix.Length);
                edgeDataClient.UpdateItem(refWithoutPrefix, dataToWrite);
				MADiagnostics.LogTrace("Called public UpdateItem");
            }
            catch (System.Exception ex)
            {
                MADiagnostics.LogError("[EdgeDataClient] Failed to call public UpdateItem. Message: " + ex.Message);
                MADiagnostics.LogTrace(ex.StackTrace);
				MADiagnostics.LogTrace("Called public UpdateItem");
                throw;
            }

        }

        /// <summary>
        /// Adds items to an existing subscription; RequireId and the connection id are not passed
        /// on. If Status comes back null, no per-item lines are logged; otherwise each item's name
        /// and error are traced whether or not the call as a whole succeeded.
        /// </summary>
        public Asb.Base.V2.ElleLixResult AddMonitoredItems(
          out Asb.Runtime.V3.ItemStatus[] Status,
          out Asb.Runtime.V3.ItemRegistration[] ItemCapabilities,
          ElleLixServices.ASBContract.ConnectionId Id,
          long SubscriptionId,
          Asb.Runtime.V3.MonitoredItem[] Items,
          byte RequireId)
        {
            MADiagnostics.LogTrace("Calling  AddMonitoredItems");
            Asb.Base.V2.ElleLixError ellelixError = edgeDataSource.AddMonitoredItems(out Status, out ItemCapabilities, SubscriptionId, Items);

            Asb.Base.V2.ElleLixResult archResult = EdgeSubscriptionHelper.ToElleLixResult(ellelixError);
            if (ellelixError == Asb.Base.V2.ElleLixError.Good)
            {
                MADiagnostics.LogTrace("AddMonitoredItems - Success");
            }
            if (Status != null)
            {
                foreach (Asb.Runtime.V3.ItemStatus itemStatus in Status)
                {
                    LogItemStatus(itemStatus);
                }
            }
            MADiagnostics.LogTrace("Called  AddMonitoredItems");
            return archResult;
        }

        /// <summary>
        /// Cannot fail: it only sets the Connected flag and clears the message, with no data-source
        /// work.
        /// </summary>
        public bool Connect(out string errorMessage)
        {
            MADiagnostics.LogTrace("Calling  Connect");
            errorMessage = string.Empty;
            connected = true;
            MADiagnostics.LogTrace("Called  Connect");
            return true;
        }

        /// <summary>
        /// Only MaxQueueSize reaches the data source; SampleInterval and the connection id are
        /// dropped. The SubscriptionId returned here is the value the other subscription methods
        /// expect.
        /// </summary>
        public Asb.Base.V2.ElleLixResult CreateSubscription(
          out long SubscriptionId,
          ElleLixServices.ASBContract.ConnectionId Id,
          long MaxQueueSize,
          ulong SampleInterval)
        {
            MADiagnostics.LogTrace("Calling  CreateSubscription");
            Asb.Base.V2.ElleLixError ellelixError = edgeDataSource.CreateSubscription(out SubscriptionId, MaxQueueSize);

            Asb.Base.V2.ElleLixResult archResult = EdgeSubscriptionHelper.ToElleLixResult(ellelixError);
            if (ellelixError == Asb.Base.V2.ElleLixError.Good)
            {
                MADiagnostics.LogTrace("CreateSubscription - Success");
            }
            MADiagnostics.LogTrace("Called  CreateSubscription");
            return archResult;
        }

        /// <summary>
        /// Removes items from the given subscription and hands back the data source's per-item
        /// status unchanged.
        /// </summary>
        public Asb.Base.V2.ElleLixResult DeleteMonitoredItems(
          out Asb.Runtime.V3.ItemStatus[] Status,
          ElleLixServices.ASBContract.ConnectionId Id,
          long SubscriptionId,
          Asb.Runtime.V3.MonitoredItem[] Items)
        {
            MADiagnostics.LogTrace("Calling  DeleteMonitoredItems");
            Asb.Base.V2.ElleLixError ellelixError = edgeDataSource.DeleteMonitoredItems(out Status, SubscriptionId, Items);

            Asb.Base.V2.ElleLixResult archResult = EdgeSubscriptionHelper.ToElleLixResult(ellelixError);
            if (ellelixError == Asb.Base.V2.ElleLixError.Good)
            {
                MADiagnostics.LogTrace("DeleteMonitoredItems - Success");
            }
            MADiagnostics.LogTrace("Called  DeleteMonitoredItems");
            return archResult;
        }

        public Asb.Base.V2.ElleLixResult DeleteSubscription(ElleLixServices.ASBContract.ConnectionId Id, long SubscriptionId)
        {
            MADiagnostics.LogTrace("Calling  DeleteSubscription");
            Asb.Base.V2.ElleLixError ellelixError = edgeDataSource.DeleteSubscription(SubscriptionId);

            Asb.Base.V2.ElleLixResult archResult = EdgeSubscriptionHelper.ToElleLixResult(ellelixError);
            if (ellelixError == Asb.Base.V2.ElleLixError.Good)
            {
                MADiagnostics.LogTrace("DeleteSubscription - Success");
            }
            MADiagnostics.LogTrace("Called  DeleteSubscription");
            return archResult;
        }

        /// <summary>
        /// Clears the flag only; subscriptions held by the data source are left in place.
        /// </summary>
        public void Disconnect()
        {
            MADiagnostics.LogTrace("Calling  Disconnect");
            connected = false;
            MADiagnostics.LogTrace("Called  Disconnect");
        }

        /// <summary>
        /// An empty array rather than null is assigned to the out parameter, paired with an error
        /// result; the data source is not queried.
        /// </summary>
        public Asb.Base.V2.ElleLixResult GetStatus(string[] itemsToReturn, out Asb.Base.V2.NamedValue[] items)
        {
            MADiagnostics.LogTrace("Calling  GetStatus");
            items = new Asb.Base.V2.NamedValue[0];
            MADiagnostics.LogTrace("Called  GetStatus");
            return Asb.Base.V2.ElleLixResult.MakeErrorResult("Get status not implemented");
        }

        public Asb.Base.V2.ElleLixResult ActivateUser(Asb.Base.V2.UserToken userToken)
        {
            MADiagnostics.LogTrace("Calling  ActivateUser");
            MADiagnostics.LogTrace("Called  ActivateUser");
            return Asb.Base.V2.ElleLixResult.MakeErrorResult("Activate user not implemented");
        }

        /// <summary>
        /// Always reports success without contacting the data source.
        /// </summary>
        public Asb.Base.V2.ElleLixResult KeepAlive(ElleLixServices.ASBContract.ConnectionId id)
        {
            MADiagnostics.LogTrace("Calling  KeepAlive");
            MADiagnostics.LogTrace("Called  KeepAlive");
            return Asb.Base.V2.ElleLixResult.MakeGoodResult();
        }

        /// <summary>
        /// Polls the data source for the changes queued on one subscription; both out arrays come
        /// straight from the data source.
        /// </summary>
        public Asb.Base.V2.ElleLixResult Publish(
          out Asb.Runtime.V3.ItemStatus[] Status,
          out Asb.Runtime.V3.MonitoredItemValue[] Values,
          ElleLixServices.ASBContract.ConnectionId Id,
          long SubscriptionId)
        {
            MADiagnostics.LogTrace("Calling  Publish");
            Asb.Base.V2.ElleLixError ellelixError = edgeDataSource.Publish(SubscriptionId, out Status, out Values);

            Asb.Base.V2.ElleLixResult archResult = EdgeSubscriptionHelper.ToElleLixResult(ellelixError);
            if (ellelixError == Asb.Base.V2.ElleLixError.Good)
            {
                MADiagnostics.LogTrace("Publish - Success");
            }
            MADiagnostics.LogTrace("Called  Publish");
            return archResult;
        }

        /// <summary>
        /// Returns write completions gathered by the data source; unlike the other forwarders it
        /// traces no success line.
        /// </summary>
        public Asb.Base.V2.ElleLixResult PublishWriteComplete(
          out Asb.Runtime.V3.ItemWriteComplete[] ItemWriteCollection,
          ElleLixServices.ASBContract.ConnectionId Id)
        {
            MADiagnostics.LogTrace("Calling  PublishWriteComplete");
            Asb.Base.V2.ElleLixError ellelixError = edgeDataSource.PublishWriteComplete(out ItemWriteCollection);
            MADiagnostics.LogTrace("Called  PublishWriteComplete");
            return EdgeSubscriptionHelper.ToElleLixResult(ellelixError);
        }

        /// <summary>
        /// Out parameters must be assigned before returning, so empty arrays are set; the data
        /// source is never read.
        /// </summary>
        public Asb.Base.V2.ElleLixResult Read(
          out Asb.Runtime.V3.ItemStatus[] Status,
          out Asb.Runtime.V3.RuntimeValue[] Values,
          ElleLixServices.ASBContract.ConnectionId Id,
          Asb.Runtime.V3.ItemIdentity[] Items)
        {
            MADiagnostics.LogTrace("Calling  Read");
            Status = new Asb.Runtime.V3.ItemStatus[0];
            Values = new Asb.Runtime.V3.RuntimeValue[0];
            MADiagnostics.LogTrace("Called  Read");
            return Asb.Base.V2.ElleLixResult.MakeErrorResult("Read not implemented");
        }

        /// <summary>
        /// Subscription state cannot be changed through this client; every request is refused with
        /// an error result.
        /// </summary>
        public Asb.Base.V2.ElleLixResult SetSubscriptionState(
          long subscriptionId,
          Asb.Runtime.V3.Variant newState,
          ushort stateToChange)
        {
            MADiagnostics.LogTrace("Calling  SetSubscriptionState");
            MADiagnostics.LogTrace("Called  SetSubscriptionState");
            return Asb.Base.V2.ElleLixResult.MakeErrorResult("SetSubscriptionState not implemented");
        }

        /// <summary>
        /// Both Write overloads follow the same path apart from trace text: the connection id is
        /// ignored, dataClientId is sent in its place, and writeHandle is passed through unchanged.
        /// </summary>
        public Asb.Base.V2.ElleLixResult Write(
          out Asb.Runtime.V3.ItemStatus[] status,
          ElleLixServices.ASBContract.ConnectionId id,
          Asb.Runtime.V3.ItemIdentity[] items,
          Asb.Runtime.V3.WriteValue[] values,
          uint writeHandle)
        {
            MADiagnostics.LogTrace("Calling  Write with connectionId");

            Asb.Base.V2.ElleLixError ellelixError = edgeDataSource.Write(out status, dataClientId, items, values, writeHandle);

            Asb.Base.V2.ElleLixResult archResult = EdgeSubscriptionHelper.ToElleLixResult(ellelixError);
            if (ellelixError == Asb.Base.V2.ElleLixError.Good)
            {
                MADiagnostics.LogTrace("Write with connectionId - Success");
            }
            MADiagnostics.LogTrace("Called  Write with connectionId");
            return archResult;
        }

        /// <summary>
        /// Overload without a connection id, forwarding exactly as the overload above does.
        /// </summary>
        public Asb.Base.V2.ElleLixResult Write(
          out Asb.Runtime.V3.ItemStatus[] Status,
          Asb.Runtime.V3.ItemIdentity[] Items,
          Asb.Runtime.V3.WriteValue[] Values,
          uint WriteHandle)
        {
            MADiagnostics.LogTrace("Calling  Write");

            Asb.Base.V2.ElleLixError ellelixError = edgeDataSource.Write(out Status, dataClientId, Items, Values, WriteHandle);

            Asb.Base.V2.ElleLixResult archResult = EdgeSubscriptionHelper.ToElleLixResult(ellelixError);
            if (ellelixError == Asb.Base.V2.ElleLixError.Good)
            {
                MADiagnostics.LogTrace("Write - Success");
            }
            MADiagnostics.LogTrace("Called  Write");
            return archResult;
        }

        /// <summary>
        /// The user token is not examined; the call is refused with an error and an empty status
        /// array.
        /// </summary>
        public Asb.Base.V2.ElleLixResult WriteSecured(
          out Asb.Runtime.V3.ItemStatus[] Status,
          ElleLixServices.ASBContract.ConnectionId Id,
          Asb.Runtime.V3.ItemIdentity[] Items,
          Asb.Runtime.V3.WriteValue[] Values,
          Asb.Base.V2.UserToken User,
          uint WriteHandle)
        {
            MADiagnostics.LogTrace("Calling  WriteSecured");
            Status = new Asb.Runtime.V3.ItemStatus[0];
            MADiagnostics.LogTrace("Called  WriteSecured");
            return Asb.Base.V2.ElleLixResult.MakeErrorResult("WriteSecured not implemented");
        }

        /// <summary>
        /// Drops the user token and performs an ordinary Write, so a write attributed to a user
        /// succeeds or fails exactly as an unattributed one.
        /// </summary>
        public Asb.Base.V2.ElleLixResult WriteUser(
          out Asb.Runtime.V3.ItemStatus[] Status,
          ElleLixServices.ASBContract.ConnectionId Id,
          Asb.Runtime.V3.ItemIdentity[] Items,
          Asb.Runtime.V3.WriteValue[] Values,
          Asb.Base.V2.UserToken User,
          uint WriteHandle)
        {
            return Write(out Status, Id, Items, Values, WriteHandle);
        }

        /// <summary>
        /// Refused like WriteSecured; neither token is examined.
        /// </summary>
        public Asb.Base.V2.ElleLixResult WriteVerified(
          out Asb.Runtime.V3.ItemStatus[] Status,
          ElleLixServices.ASBContract.ConnectionId Id,
          Asb.Runtime.V3.ItemIdentity[] Items,
          Asb.Runtime.V3.WriteValue[] Values,
          Asb.Base.V2.UserToken User,
          Asb.Base.V2.UserToken Supervisor,
          uint WriteHandle)
        {
            MADiagnostics.LogTrace("Calling  WriteVerified");
            Status = new Asb.Runtime.V3.ItemStatus[0];
            MADiagnostics.LogTrace("Called  WriteVerified");
            return Asb.Base.V2.ElleLixResult.MakeErrorResult("WriteVerified not implemented");
        }

        /// <summary>
        /// A null ErrorCode is treated as 0 and cast to ElleLixError, so an item without a code is
        /// logged as that enum's zero value. Both itemStatus and its Item must be non-null.
        /// </summary>
        private static void LogItemStatus(Asb.Runtime.V3.ItemStatus itemStatus)
        {
            Asb.Base.V2.ElleLixError itemError = (Asb.Base.V2.ElleLixError)((int?)itemStatus.ErrorCode ?? 0);
            string statusMsg = string.Format(CultureInfo.InvariantCulture,
                                             "\titem status - {0}, Error: {1}",
                                             itemStatus.Item.Name,
                                             itemError);
            MADiagnostics.LogTrace(statusMsg);
        }
        /// <summary>
        /// Private counterpart of the static UpdateItem; it expects the reference name already
        /// stripped of its prefix, and likewise logs and rethrows any failure.
        /// </summary>
        void UpdateItem(string referenceName, ExpressionData dataToWrite)
        {
            MADiagnostics.LogTrace("Calling  UpdateItem");
            try
            {
                edgeDataSource.UpdateItem(referenceName, dataToWrite);
                MADiagnostics.LogTrace("Called  UpdateItem");
            }
            catch (System.Exception ex)
            {
                MADiagnostics.LogError("[EdgeDataClient] Failed to call UpdateItem. Message: " + ex.Message);
                MADiagnostics.LogTrace(ex.StackTrace);
                MADiagnostics.LogTrace("Called  UpdateItem");
                throw;
            }

        }

        /// <summary>
        /// Initialized per instance, so every client has its own connection GUID and its own data
        /// source.
        /// </summary>
        Guid connectionID = Guid.NewGuid();
        bool connected;
        uint dataClientId;
        /// <summary>
        /// Created eagerly with the client and released only by Dispose.
        /// </summary>
        EdgeDataSource edgeDataSource = new EdgeDataSource();

    }
}
