// Stand-in for Xi.Client.Base.XiEndpointDiscovery (OPC Xi client): the endpoints an Xi server's discovery lists.
// The stand-in has no WCF metadata client: discovery of any server fails, as with a server that cannot be reached.
namespace Xi.Client.Base
{
    using System;
    using System.Collections.Generic;
    using System.ServiceModel.Description;
    using Xi.Contracts.Data;

    public class XiEndpointDiscovery
    {
        public XiEndpointDiscovery(string serverUrl)
        {
            throw new InvalidOperationException("No Xi server can be reached at " + serverUrl + ".");
        }

        public IEnumerable<ServiceEndpoint> ReadServiceEndpoints { get; private set; }
        public IEnumerable<ServiceEndpoint> WriteServiceEndpoints { get; private set; }
        public IEnumerable<ServiceEndpoint> RegisterForCallbackServiceEndpoints { get; private set; }
        public IEnumerable<ServiceEndpoint> PollServiceEndpoints { get; private set; }
        public IEnumerable<ServiceEndpoint> ResourceManagementServiceEndpoints { get; private set; }
        public ServerEntry ServerEntry { get; private set; }
    }
}
