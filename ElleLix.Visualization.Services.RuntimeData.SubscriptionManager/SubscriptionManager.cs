namespace ElleLix.Visualization.Services.RuntimeData.SubscriptionManager
{
    using System;
    using System.Collections.Concurrent;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading;
    using ElleLix.Diagnostics;
    using ElleLix.RuntimeData.RuntimeDataContracts;
    using ElleLix.Visualization.Services.RuntimeData.ASBIdataProvider;
    using ElleLix.Visualization.Services.RuntimeData.RuntimeDataSupport;
    using ElleLix.Visualization.Services.RuntimeData.TableBase;

    /// <summary>
    /// The data connections of the process by connection string, and the subscriptions of runtime
    /// references on them. A connection registered for a session ("12345-intouch", an in-process
    /// provider) serves that session's references; other references use the connection of the
    /// plain connection string, made on first use. Published values are taken every
    /// <see cref="PublishInterval"/> ms and handed to their references.
    /// </summary>
    public class SubscriptionManager
    {
        /// <summary>
        /// Milliseconds between two publishes of every subscription.
        /// </summary>
        public const int PublishInterval = 100;

        private readonly object syncRoot = new object();
        private readonly Dictionary<string, ConnectionSubscription> subscriptions =
            new Dictionary<string, ConnectionSubscription>(StringComparer.OrdinalIgnoreCase);

        private Timer publishTimer;

        private SubscriptionManager()
        {
        }

        public static SubscriptionManager Instance { get; } = new SubscriptionManager();

        /// <summary>
        /// Gets the data connections by connection key: the connection string, or the session id, a
        /// hyphen and the connection string.
        /// </summary>
        public ConcurrentDictionary<string, IRuntimeClientDataProvider> ConnectionMap { get; } =
            new ConcurrentDictionary<string, IRuntimeClientDataProvider>(StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// Registers an in-process data provider for the references of one session.
        /// </summary>
        public void AddInprocDataProvider(string connectionString, DataConnection dataConnection, uint sessionId)
        {
            this.ConnectionMap[GetConnectionKey(connectionString, sessionId)] = dataConnection;
        }

        /// <summary>
        /// Drops the session's provider and its subscription, and disposes the connection.
        /// </summary>
        public void RemoveInprocDataProvider(string connectionString, uint sessionId)
        {
            string key = GetConnectionKey(connectionString, sessionId);
            ConnectionSubscription subscription;
            lock (this.syncRoot)
            {
                if (this.subscriptions.TryGetValue(key, out subscription))
                {
                    this.subscriptions.Remove(key);
                }
            }

            IRuntimeClientDataProvider provider;
            if (this.ConnectionMap.TryRemove(key, out provider))
            {
                var connection = (DataConnection)provider;
                if (subscription != null)
                {
                    connection.SyncDeleteSubscription(subscription.SubscriptionId);
                }

                connection.Dispose();
            }
        }

        /// <summary>
        /// Monitors the reference on its connection; its changes come as OnDataChange. False when
        /// it cannot be added now: it is then added once its connection's subscription is made.
        /// </summary>
        public bool Subscribe(IExternalDataReference reference, string connectionString, uint sessionId)
        {
            lock (this.syncRoot)
            {
                ConnectionSubscription subscription = this.GetSubscription(connectionString, sessionId);
                bool added = this.Add(subscription, reference);
                if (!added)
                {
                    subscription.Pending.Add(reference);
                }

                if (this.publishTimer == null)
                {
                    this.publishTimer = new Timer(this.Publish, null, PublishInterval, Timeout.Infinite);
                }

                return added;
            }
        }

        /// <summary>
        /// Ends the monitoring of the reference.
        /// </summary>
        public void Unsubscribe(IExternalDataReference reference, string connectionString, uint sessionId)
        {
            lock (this.syncRoot)
            {
                ConnectionSubscription subscription;
                if (!this.subscriptions.TryGetValue(this.GetConnectionKeyInUse(connectionString, sessionId), out subscription))
                {
                    return;
                }

                subscription.Pending.Remove(reference);
                if (subscription.References.Remove(reference.SubscriptionItemId))
                {
                    ElleLix.RuntimeData.RuntimeDataContracts.ItemStatus[] status;
                    subscription.Connection.DeleteMonitoredItems(subscription.SubscriptionId, new[] { reference }, out status);
                    reference.SubscriptionItemId = DataConnection.InvalidSubscriptionItemId;
                }

                // A subscription left without references is deleted; its connection stays for later ones.
                if (subscription.References.Count == 0 && subscription.Pending.Count == 0)
                {
                    subscription.Connection.SyncDeleteSubscription(subscription.SubscriptionId);
                    this.subscriptions.Remove(this.GetConnectionKeyInUse(connectionString, sessionId));
                }
            }
        }

        /// <summary>
        /// Writes the value to the reference's item on its connection.
        /// </summary>
        public WriteOperationStatus Write(IExternalDataReference reference, VTS value, string connectionString, uint sessionId)
        {
            DataConnection connection;
            lock (this.syncRoot)
            {
                connection = this.GetSubscription(connectionString, sessionId).Connection;
            }

            return connection.Write(reference, value, 0);
        }

        private static string GetConnectionKey(string connectionString, uint sessionId)
        {
            return sessionId == 0 ? connectionString : sessionId + "-" + connectionString;
        }

        private string GetConnectionKeyInUse(string connectionString, uint sessionId)
        {
            string sessionKey = GetConnectionKey(connectionString, sessionId);
            return this.ConnectionMap.ContainsKey(sessionKey) ? sessionKey : connectionString;
        }

        private ConnectionSubscription GetSubscription(string connectionString, uint sessionId)
        {
            string key = this.GetConnectionKeyInUse(connectionString, sessionId);
            ConnectionSubscription subscription;
            if (!this.subscriptions.TryGetValue(key, out subscription))
            {
                var connection = (DataConnection)this.ConnectionMap.GetOrAdd(key, _ => new DataConnection(connectionString));
                if (connection.ExternalDataReferenceFactory == null)
                {
                    connection.ExternalDataReferenceFactory = new ExternalDataReferenceFactory();
                }

                subscription = new ConnectionSubscription(connection);
                this.subscriptions.Add(key, subscription);
            }

            return subscription;
        }

        private bool Add(ConnectionSubscription subscription, IExternalDataReference reference)
        {
            if (subscription.SubscriptionId == ConnectionSubscription.NoSubscription)
            {
                subscription.SubscriptionId = subscription.Connection.CreateSubscription();
                if (subscription.SubscriptionId == ConnectionSubscription.NoSubscription)
                {
                    return false;
                }
            }

            if (!subscription.Connection.AddMonitoredItems(subscription.SubscriptionId, new[] { reference }))
            {
                return false;
            }

            subscription.References[reference.SubscriptionItemId] = reference;
            return true;
        }

        /// <summary>
        /// Adds the references still pending, then hands each published value to its reference.
        /// </summary>
        private void Publish(object state)
        {
            List<Tuple<ConnectionSubscription, Dictionary<ulong, IExternalDataReference>>> work;
            lock (this.syncRoot)
            {
                foreach (ConnectionSubscription subscription in this.subscriptions.Values)
                {
                    foreach (IExternalDataReference reference in subscription.Pending.ToArray())
                    {
                        if (this.Add(subscription, reference))
                        {
                            subscription.Pending.Remove(reference);
                        }
                    }
                }

                work = this.subscriptions.Values
                    .Where(subscription => subscription.SubscriptionId != ConnectionSubscription.NoSubscription)
                    .Select(subscription => Tuple.Create(subscription, new Dictionary<ulong, IExternalDataReference>(subscription.References)))
                    .ToList();
            }

            foreach (var item in work)
            {
                try
                {
                    ItemValue[] values = item.Item1.Connection.PublishUpdates(item.Item1.SubscriptionId, item.Item2, CancellationToken.None);
                    foreach (ItemValue value in values ?? new ItemValue[0])
                    {
                        IExternalDataReference reference;
                        if (item.Item2.TryGetValue(value.ID ?? 0, out reference))
                        {
                            reference.OnDataChange(ChangePriority.Normal);
                        }
                    }
                }
                catch (Exception e)
                {
                    Logger.LogWarning(() => "[SubscriptionManager] Publish of " + item.Item1.Connection.ConnectionString + " failed.", e);
                }
            }

            this.publishTimer.Change(PublishInterval, Timeout.Infinite);
        }
    }
}
