// Stand-in for the classic OPC DA client wrapper: OPCDA.NET.Subscription, one item bound by OpcDataBind to a control's property.
// The item would live in a group of a connected server, which this machine cannot have (see OpcServer).
namespace OPCDA.NET
{
    using OPC;

    public class Subscription
    {
        internal int clientHandle;
        internal object control;
        internal string controlProperty;
        internal int controlIndex;

        public OpcGroup parent;
        public string ItemName;

        public int Remove()
        {
            return HRESULTS.E_FAIL;
        }

        public int Write(object value)
        {
            return HRESULTS.E_FAIL;
        }

        public int Read(OPCDATASOURCE source, out OPCItemState state)
        {
            state = null;
            return HRESULTS.E_FAIL;
        }
    }
}
