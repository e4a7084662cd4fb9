/*
 * Creates an EdgeDataClient and registers it with the subscription manager singleton as the
 * in-process provider for the "hmi" connection.
 */
using ElleLix.RuntimeData.RuntimeDataContracts;
using ElleLix.Visualization.Services.RuntimeData.ASBIdataProvider;
using ElleLix.Visualization.Services.RuntimeData.SubscriptionManager;
using or = ElleLix.RuntimeData.RuntimeDataContracts;

namespace ElleLix.Visualization.Graphics.MAEdgeDataClient
{
    public static class Initialization
    {
        /// <summary>
        /// Same name as the "hmi:" prefix that the static UpdateItem strips.
        /// </summary>
        const string ConnectionString = "hmi";
        
        public static EdgeDataClient Init(uint dataClientId)
        {
            EdgeDataClient client = new EdgeDataClient() { DataClientId = dataClientId };
            DataConnection hmiConnection = new DataConnection(ConnectionString, client);

            SubscriptionManager.Instance.AddInprocDataProvider(ConnectionString, hmiConnection, dataClientId);

            return client;
        }
    }
}
