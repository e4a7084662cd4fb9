namespace ElleLix.Visualization.Services.RuntimeData.SubscriptionManager
{
    using System.Collections.Generic;
    using ElleLix.Visualization.Services.RuntimeData.ASBIdataProvider;
    using ElleLix.Visualization.Services.RuntimeData.RuntimeDataSupport;

    /// <summary>
    /// The one subscription the manager holds on a data connection, with the references it
    /// monitors by their subscription item id, and those still waiting to be added.
    /// </summary>
    internal class ConnectionSubscription
    {
        public const long NoSubscription = -1;

        public ConnectionSubscription(DataConnection connection)
        {
            this.Connection = connection;
            this.SubscriptionId = NoSubscription;
        }

        public DataConnection Connection { get; }

        public long SubscriptionId { get; set; }

        public Dictionary<ulong, IExternalDataReference> References { get; } = new Dictionary<ulong, IExternalDataReference>();

        public List<IExternalDataReference> Pending { get; } = new List<IExternalDataReference>();
    }
}
