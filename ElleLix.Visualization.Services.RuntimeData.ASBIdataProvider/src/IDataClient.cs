/*
 * Declares the calls a data connection makes on one IData service: connecting and keep-alive, user
 * activation, subscriptions and their monitored items, publishing of values and write completions,
 * reads, and plain, user, secured and verified writes. ASBDataClient implements it on the data bus
 * client, with IsExternalConnection always true. Most calls return an ElleLixResult and hand their
 * data back through out parameters.
 */
namespace ElleLix.Visualization.Services.RuntimeData.ASBIdataProvider
{
    using System;
    using Asb.Base.V2;
    using Asb.Runtime.V3;
    using ElleLixServices.ASBContract;

    /// <summary>
    /// A client of one IData service: the connection and the IData calls a DataConnection makes.
    /// </summary>
    public interface IDataClient : IDisposable
    {
        bool Connected { get; }

        Guid ConnectionID { get; }

        /// <summary>
        /// Gets a value indicating whether the service runs outside this process, so the connection needs keep-alives.
        /// </summary>
        bool IsExternalConnection { get; }

        bool Connect(out string errorMessage);

        void Disconnect();

        ElleLixResult KeepAlive(ConnectionId id);

        ElleLixResult GetStatus(string[] itemsToReturn, out NamedValue[] items);

        ElleLixResult ActivateUser(Asb.Base.V2.UserToken userToken);

        ElleLixResult CreateSubscription(out long subscriptionId, ConnectionId id, long maxQueueSize, ulong sampleInterval);

        ElleLixResult DeleteSubscription(ConnectionId id, long subscriptionId);

        ElleLixResult SetSubscriptionState(long subscriptionId, Variant newState, ushort stateToChange);

        ElleLixResult AddMonitoredItems(out ItemStatus[] status, out ItemRegistration[] itemCapabilities, ConnectionId id, long subscriptionId, MonitoredItem[] items, byte requireId);

        ElleLixResult DeleteMonitoredItems(out ItemStatus[] status, ConnectionId id, long subscriptionId, MonitoredItem[] items);

        /// <summary>
        /// DataConverter.MonitoredItemToVTS can put each returned value into its reference's VTS;
        /// it skips an item with no value and keeps the old value when the variant holds nothing.
        /// </summary>
        ElleLixResult Publish(out ItemStatus[] status, out MonitoredItemValue[] values, ConnectionId id, long subscriptionId);

        /// <summary>
        /// AsyncWriteProcessor.ProcessPendingWrites takes such an array, treats null as empty, and
        /// ends pending plain writes by each completion's WriteHandle.
        /// </summary>
        ElleLixResult PublishWriteComplete(out ItemWriteComplete[] itemWriteCollection, ConnectionId id);

        ElleLixResult Read(out ItemStatus[] status, out RuntimeValue[] values, ConnectionId id, ItemIdentity[] items);

        ElleLixResult Write(out ItemStatus[] status, ConnectionId id, ItemIdentity[] items, WriteValue[] values, uint writeHandle);

        ElleLixResult Write(out ItemStatus[] status, ItemIdentity[] items, WriteValue[] values, uint writeHandle);

        ElleLixResult WriteUser(out ItemStatus[] status, ConnectionId id, ItemIdentity[] items, WriteValue[] values, Asb.Base.V2.UserToken user, uint writeHandle);

        ElleLixResult WriteSecured(out ItemStatus[] status, ConnectionId id, ItemIdentity[] items, WriteValue[] values, Asb.Base.V2.UserToken user, uint writeHandle);

        /// <summary>
        /// Takes a supervisor token as well as the user's; like WriteSecured, its writes are not
        /// held as pending by AsyncWriteProcessor.
        /// </summary>
        ElleLixResult WriteVerified(out ItemStatus[] status, ConnectionId id, ItemIdentity[] items, WriteValue[] values, Asb.Base.V2.UserToken user, Asb.Base.V2.UserToken supervisor, uint writeHandle);
    }
}
