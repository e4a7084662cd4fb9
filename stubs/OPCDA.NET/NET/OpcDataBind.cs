// Stand-in for the classic OPC DA client wrapper: OPCDA.NET.OpcDataBind, which binds server items to control properties.
// Binding needs a group on a connected server, which this machine cannot have (see OpcServer): Subscribe fails with
// E_FAIL, so no binding is ever made and the value lookups find none.
namespace OPCDA.NET
{
    using System;
    using OPC;

    public class OpcDataBind
    {
        internal Subscriptions subscriptions = new Subscriptions();

        public Delegate UserCallbackErrorHandler;

        public OpcDataBind(object owner, object form, OpcServer server, int rate)
        {
        }

        public Subscription Subscribe(object userTag, string itemID, object control, string propertyName, int index, object format)
        {
            throw new OPCException(HRESULTS.E_FAIL, "The OPC server is not connected.");
        }

        public int Refresh(OPCDATASOURCE source)
        {
            return HRESULTS.E_FAIL;
        }

        public object GetValue(string bindID)
        {
            return null;
        }

        public string GetItemValue(string bindID)
        {
            return null;
        }

        public string[] GetItemArrayValue(string bindID)
        {
            return null;
        }

        public void Stop()
        {
            subscriptions.Clear();
        }
    }
}
