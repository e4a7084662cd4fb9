// Stand-in for Xi.Client.Base.XiDataList (OPC Xi client): a list of data values on an Xi server. A list exists only
// in a context, which cannot be initiated without an Xi server (see XiContext).
namespace Xi.Client.Base
{
    using System;
    using System.Collections.Generic;
    using Xi.Client.Base.API;
    using Xi.Contracts.Data;

    /// <summary>
    /// The constructor is private and nothing here makes a list. Each call that needs a server
    /// throws InvalidOperationException, ValuesUpdateEvent is never raised, and Dispose only drops
    /// its subscribers.
    /// </summary>
    public class XiDataList : IDisposable
    {
        private XiDataList()
        {
        }

        public event XiValuesNotification ValuesUpdateEvent;

        public XiContext Context { get; private set; }

        public void AddListToEndpoint(XiEndpoint endpoint)
        {
            throw new InvalidOperationException("No Xi server can be reached.");
        }

        public void ModifyListAttributes(uint updateRate, object filterSet)
        {
            throw new InvalidOperationException("No Xi server can be reached.");
        }

        public void EnableListUpdating(bool enable)
        {
            throw new InvalidOperationException("No Xi server can be reached.");
        }

        public IXiDataListValue NewDataListValue(InstanceId instanceId, bool active)
        {
            throw new InvalidOperationException("No Xi server can be reached.");
        }

        public IEnumerable<IXiValueBase> CommitAddValuesToServerList()
        {
            throw new InvalidOperationException("No Xi server can be reached.");
        }

        public void CommitRemoveValuesFromServerList()
        {
            throw new InvalidOperationException("No Xi server can be reached.");
        }

        public void EnableListElementUpdating(bool enable, List<IXiDataListValue> values)
        {
            throw new InvalidOperationException("No Xi server can be reached.");
        }

        public void ReadData(List<IXiDataListValue> values)
        {
            throw new InvalidOperationException("No Xi server can be reached.");
        }

        public void CommitWriteData()
        {
            throw new InvalidOperationException("No Xi server can be reached.");
        }

        public void Dispose()
        {
            ValuesUpdateEvent = null;
        }
    }
}
