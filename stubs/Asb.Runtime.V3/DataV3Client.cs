// Stand-in for the data bus SDK's IData client: connects to the DataService that runs under the connection string's
// name and makes the IData calls against it. Once that service has stopped, every call throws CommunicationException
// and the client is no longer connected. The service cannot verify users, so it refuses user activation, secured and
// verified writes.
namespace Asb.Runtime.V3
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.ServiceModel;
    using Asb.Base.V2;
    using ElleLixServices.ASBContract;
    using ElleLixServices.Common;

    public class DataV3Client : IDisposable
    {
        private const ushort ItemIdentityTypeId = 1;
        private const ushort GoodQuality = 192;
        private const string DemoModeMessage = "The data service runs in demo mode: no licence is installed.";
        private const string UnverifiedUserMessage = "The data service cannot verify users.";

        private readonly string serviceName;
        private DataService service;
        private Guid sessionId;

        public DataV3Client(string serviceName)
        {
            this.serviceName = serviceName;
        }

        public bool Connected { get; private set; }

        public Guid ConnectionID => this.sessionId;

        /// <summary>
        /// The endpoints of the services running in this process under the name.
        /// </summary>
        public static IEnumerable<string> FindIDataEndpoint(string name, DiscoveryScope scope)
        {
            return DataService.RunningNames()
                .Where(running => string.Equals(running, name, StringComparison.OrdinalIgnoreCase))
                .Select(running => "memory://localhost/" + running + "/IData")
                .ToList();
        }

        public bool Connect(out string errorMessage)
        {
            var found = DataService.Find(this.serviceName);
            if (found == null)
            {
                errorMessage = string.Format("No IData endpoint named '{0}' was found.", this.serviceName);
                return false;
            }

            var session = new DataSession();
            lock (found)
            {
                found.Sessions.Add(session.Id, session);
            }

            this.service = found;
            this.sessionId = session.Id;
            this.Connected = true;
            errorMessage = string.Empty;
            return true;
        }

        public void Disconnect()
        {
            if (this.service != null)
            {
                lock (this.service)
                {
                    this.service.Sessions.Remove(this.sessionId);
                }
            }

            this.Connected = false;
        }

        public void Dispose()
        {
            this.Disconnect();
        }

        public ElleLixResult KeepAlive(ConnectionId id)
        {
            lock (this.Service())
            {
                ElleLixResult result;
                this.Session(id, out result);
                return result;
            }
        }

        public ElleLixResult GetStatus(string[] itemsToReturn, out NamedValue[] items)
        {
            lock (this.Service())
            {
                items = itemsToReturn.Select(name => new NamedValue { Name = name, Value = Variant.Create(this.service.GetStatus(name)) }).ToArray();
                return ElleLixResult.MakeGoodResult();
            }
        }

        public ElleLixResult ActivateUser(UserToken userToken)
        {
            this.Service();
            return new ElleLixResult(ElleLixError.ElleLixErrorPermissionDenied, 0, UnverifiedUserMessage);
        }

        public ElleLixResult CreateSubscription(out long subscriptionId, ConnectionId id, long maxQueueSize, ulong sampleInterval)
        {
            subscriptionId = -1;
            lock (this.Service())
            {
                ElleLixResult result;
                var session = this.Session(id, out result);
                if (session != null)
                {
                    subscriptionId = session.Subscriptions.Count == 0 ? 1 : session.Subscriptions.Keys.Max() + 1;
                    session.Subscriptions.Add(subscriptionId, new DataSubscription());
                }

                return result;
            }
        }

        public ElleLixResult DeleteSubscription(ConnectionId id, long subscriptionId)
        {
            lock (this.Service())
            {
                ElleLixResult result;
                var session = this.Session(id, out result);
                if (session == null || session.Subscriptions.Remove(subscriptionId))
                {
                    return result;
                }

                return NotFound("subscription " + subscriptionId);
            }
        }

        public ElleLixResult SetSubscriptionState(long subscriptionId, Variant newState, ushort stateToChange)
        {
            lock (this.Service())
            {
                ElleLixResult result;
                var subscription = this.Subscription(new ConnectionId { Id = this.sessionId }, subscriptionId, out result);
                if (subscription != null)
                {
                    subscription.Active = Convert.ToBoolean(newState.Item);
                }

                return result;
            }
        }

        public ElleLixResult AddMonitoredItems(out ItemStatus[] status, out ItemRegistration[] itemCapabilities, ConnectionId id, long subscriptionId, MonitoredItem[] items, byte requireId)
        {
            status = null;
            itemCapabilities = null;
            lock (this.Service())
            {
                ElleLixResult result;
                var subscription = this.Subscription(id, subscriptionId, out result);
                if (subscription == null)
                {
                    return result;
                }

                var session = this.service.Sessions[id.Id];
                status = new ItemStatus[items.Length];
                itemCapabilities = new ItemRegistration[items.Length];
                for (int i = 0; i < items.Length; i++)
                {
                    var identity = items[i].Item;
                    var itemId = identity.Id.GetValueOrDefault();
                    if (identity.Name == null || !this.service.HasItem(identity.Name))
                    {
                        status[i] = ItemError(identity, ElleLixError.ElleLixErrorNotFound);
                        continue;
                    }

                    session.ItemNames[itemId] = identity.Name;
                    if (items[i].Active)
                    {
                        subscription.Items[itemId] = identity.Name;
                        subscription.Changed.Add(itemId);
                    }
                    else
                    {
                        subscription.Items.Remove(itemId);
                    }

                    status[i] = new ItemStatus { Item = identity, ErrorCode = 0, Status = new ASBStatus { Quality = GoodQuality } };
                    itemCapabilities[i] = new ItemRegistration { Item = identity };
                }

                return result;
            }
        }

        public ElleLixResult DeleteMonitoredItems(out ItemStatus[] status, ConnectionId id, long subscriptionId, MonitoredItem[] items)
        {
            status = null;
            lock (this.Service())
            {
                ElleLixResult result;
                var subscription = this.Subscription(id, subscriptionId, out result);
                if (subscription == null)
                {
                    return result;
                }

                status = new ItemStatus[items.Length];
                for (int i = 0; i < items.Length; i++)
                {
                    var itemId = items[i].Item.Id.GetValueOrDefault();
                    subscription.Changed.Remove(itemId);
                    status[i] = subscription.Items.Remove(itemId)
                        ? new ItemStatus { Item = items[i].Item, ErrorCode = 0 }
                        : ItemError(items[i].Item, ElleLixError.ElleLixErrorNotFound);
                }

                return result;
            }
        }

        /// <summary>
        /// Returns the values of the subscription's items that changed since its last publish; the first publish after
        /// an add returns the added items' values.
        /// </summary>
        public ElleLixResult Publish(out ItemStatus[] status, out MonitoredItemValue[] values, ConnectionId id, long subscriptionId)
        {
            status = null;
            values = null;
            lock (this.Service())
            {
                ElleLixResult result;
                var subscription = this.Subscription(id, subscriptionId, out result);
                if (subscription == null)
                {
                    return result;
                }

                var changed = new List<MonitoredItemValue>();
                if (subscription.Active)
                {
                    foreach (var itemId in subscription.Changed)
                    {
                        var name = subscription.Items[itemId];
                        changed.Add(new MonitoredItemValue { Item = new ItemIdentity { ItemIdentityType = 2, Id = itemId, Name = name }, Value = this.service.ReadItem(name) });
                    }

                    subscription.Changed.Clear();
                }

                values = changed.ToArray();
                status = values.Select(value => new ItemStatus { Item = value.Item, ErrorCode = 0, Status = value.Value.Status }).ToArray();
                result.SuccessMessages = new[] { DemoModeMessage };
                return result;
            }
        }

        public ElleLixResult PublishWriteComplete(out ItemWriteComplete[] itemWriteCollection, ConnectionId id)
        {
            itemWriteCollection = null;
            lock (this.Service())
            {
                ElleLixResult result;
                var session = this.Session(id, out result);
                if (session != null)
                {
                    itemWriteCollection = session.WriteCompletes.ToArray();
                    session.WriteCompletes.Clear();
                }

                return result;
            }
        }

        public ElleLixResult Read(out ItemStatus[] status, out RuntimeValue[] values, ConnectionId id, ItemIdentity[] items)
        {
            status = null;
            values = null;
            lock (this.Service())
            {
                ElleLixResult result;
                var session = this.Session(id, out result);
                if (session == null)
                {
                    return result;
                }

                status = new ItemStatus[items.Length];
                values = new RuntimeValue[items.Length];
                for (int i = 0; i < items.Length; i++)
                {
                    var name = this.Resolve(session, items[i]);
                    values[i] = name == null ? new RuntimeValue() : this.service.ReadItem(name);
                    status[i] = name == null ? ItemError(items[i], ElleLixError.ElleLixErrorNotFound) : new ItemStatus { Item = items[i], ErrorCode = 0, Status = values[i].Status };
                }

                return result;
            }
        }

        public ElleLixResult Write(out ItemStatus[] status, ConnectionId id, ItemIdentity[] items, WriteValue[] values, uint writeHandle)
        {
            status = null;
            lock (this.Service())
            {
                ElleLixResult result;
                var session = this.Session(id, out result);
                if (session == null)
                {
                    return result;
                }

                status = new ItemStatus[items.Length];
                for (int i = 0; i < items.Length; i++)
                {
                    var name = this.Resolve(session, items[i]);
                    if (name == null || values[i] == null)
                    {
                        status[i] = ItemError(items[i], ElleLixError.ElleLixErrorNotFound);
                        continue;
                    }

                    this.service.SetValue(name, values[i].Value?.Item);
                    status[i] = new ItemStatus { Item = items[i], ErrorCode = 0, Status = new ASBStatus { Quality = GoodQuality } };
                }

                // A write handle of 0 asks for no completion.
                if (writeHandle != 0)
                {
                    session.WriteCompletes.Add(new ItemWriteComplete { WriteHandle = writeHandle, Status = status });
                }

                return result;
            }
        }

        /// <summary>
        /// Writes on this client's own connection.
        /// </summary>
        public ElleLixResult Write(out ItemStatus[] status, ItemIdentity[] items, WriteValue[] values, uint writeHandle)
        {
            return this.Write(out status, new ConnectionId { Id = this.sessionId }, items, values, writeHandle);
        }

        /// <summary>
        /// A write in the name of the logged-on user; the user is not verified, the write is a plain write.
        /// </summary>
        public ElleLixResult WriteUser(out ItemStatus[] status, ConnectionId id, ItemIdentity[] items, WriteValue[] values, UserToken user, uint writeHandle)
        {
            return this.Write(out status, id, items, values, writeHandle);
        }

        public ElleLixResult WriteSecured(out ItemStatus[] status, ConnectionId id, ItemIdentity[] items, WriteValue[] values, UserToken user, uint writeHandle)
        {
            return this.RefuseSignedWrite(out status, items);
        }

        public ElleLixResult WriteVerified(out ItemStatus[] status, ConnectionId id, ItemIdentity[] items, WriteValue[] values, UserToken user, UserToken supervisor, uint writeHandle)
        {
            return this.RefuseSignedWrite(out status, items);
        }

        private static ItemStatus ItemError(ItemIdentity item, ElleLixError error)
        {
            return new ItemStatus { Item = item, ErrorCode = (ushort)error };
        }

        private static ElleLixResult NotFound(string what)
        {
            return new ElleLixResult(ElleLixError.ElleLixErrorNotFound, 0, "The data service has no " + what + ".");
        }

        private ElleLixResult RefuseSignedWrite(out ItemStatus[] status, ItemIdentity[] items)
        {
            this.Service();
            status = items.Select(item => ItemError(item, ElleLixError.ElleLixErrorPermissionDenied)).ToArray();
            return new ElleLixResult(ElleLixError.ElleLixErrorPermissionDenied, 0, UnverifiedUserMessage);
        }

        /// <summary>
        /// The service of this connection; throws CommunicationException when there is none or it has stopped.
        /// </summary>
        private DataService Service()
        {
            if (this.service == null || !this.service.IsRunning)
            {
                this.Connected = false;
                throw new CommunicationException(string.Format("The IData service '{0}' is not reachable.", this.serviceName));
            }

            return this.service;
        }

        private DataSession Session(ConnectionId id, out ElleLixResult result)
        {
            DataSession session;
            if (!this.service.Sessions.TryGetValue(id.Id, out session))
            {
                result = new ElleLixResult(ElleLixError.ElleLixErrorNotAuthorized, (uint)enumErrors.ASBErrorInvalidSession, "The session is not valid.");
                return null;
            }

            result = ElleLixResult.MakeGoodResult();
            return session;
        }

        private DataSubscription Subscription(ConnectionId id, long subscriptionId, out ElleLixResult result)
        {
            var session = this.Session(id, out result);
            DataSubscription subscription = null;
            if (session != null && !session.Subscriptions.TryGetValue(subscriptionId, out subscription))
            {
                result = NotFound("subscription " + subscriptionId);
            }

            return subscription;
        }

        /// <summary>
        /// The name of an item the service has, by the id the session gave it or by its name.
        /// </summary>
        private string Resolve(DataSession session, ItemIdentity item)
        {
            string name = item.Name;
            if (item.ItemIdentityType == ItemIdentityTypeId || name == null)
            {
                session.ItemNames.TryGetValue(item.Id.GetValueOrDefault(), out name);
            }

            return name != null && this.service.HasItem(name) ? name : null;
        }
    }
}
