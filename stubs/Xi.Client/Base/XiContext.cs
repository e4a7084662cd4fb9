// Stand-in for Xi.Client.Base.XiContext (OPC Xi client): a session with an Xi server. Without an Xi server a context
// cannot be initiated, so no instance is ever made and its calls fail.
namespace Xi.Client.Base
{
    using System;
    using System.Collections.Generic;
    using System.ServiceModel.Description;
    using Xi.Client.Credentials;
    using Xi.Contracts.Data;

    /// <summary>
    /// Only GetXiEncode works: it returns an encoder whose id is a new random GUID. Initiate and
    /// every call that needs a server throw InvalidOperationException, and StopPolling and Dispose
    /// do nothing.
    /// </summary>
    public class XiContext : IDisposable
    {
        private XiContext()
        {
        }

        public static XiEncode GetXiEncode()
        {
            return new XiEncode(Guid.NewGuid().ToString());
        }

        public static XiContext Initiate(ServiceEndpoint endpoint, ServerEntry serverEntry, uint timeout, uint contextOptions, uint localeId, string applicationName, XiUserInfo userInfo)
        {
            throw new InvalidOperationException("No Xi server can be reached.");
        }

        public XiEndpoint ReadEndpoint { get; private set; }
        public XiEndpoint WriteEndpoint { get; private set; }
        public XiEndpoint CallbackEndpoint { get; private set; }
        public XiEndpoint PollEndpoint { get; private set; }
        public uint PollRateInMilliseconds { get; set; }

        public void OpenEndpoint(ServiceEndpoint endpoint, int receiveTimeout, int sendTimeout, uint keepAliveRate, TimeSpan loadBalancerChecks)
        {
            throw new InvalidOperationException("No Xi server can be reached.");
        }

        public void StartPolling(int pollRate, bool restart)
        {
            throw new InvalidOperationException("No Xi server can be reached.");
        }

        public void StopPolling()
        {
        }

        public IEnumerable<ServerStatus> Status()
        {
            throw new InvalidOperationException("No Xi server can be reached.");
        }

        public XiDataList NewDataList(uint updateRate, uint bufferingRate, object filterSet)
        {
            throw new InvalidOperationException("No Xi server can be reached.");
        }

        public IEnumerable<ObjectAttributes> FindObjects(FindCriteria findCriteria, uint numberToReturn)
        {
            throw new InvalidOperationException("No Xi server can be reached.");
        }

        public void Dispose()
        {
        }
    }
}
