// Stand-in for the classic OPC DA client wrapper: OPCDA.NET.OpcGroup, a group of items on a COM OPC DA server.
// A group exists only on a connected server, which this machine cannot have (see OpcServer), so its calls fail with E_FAIL.
namespace OPCDA.NET
{
    using OPC;

    public class OpcGroup
    {
        public event DataChangeEventHandler DataChanged;

        public bool Active { get; set; }

        public int UpdateRate { get; set; }

        public int AddItems(OPCItemDef[] items, out OPCItemResult[] results)
        {
            results = null;
            return HRESULTS.E_FAIL;
        }

        public int RemoveItems(int[] serverHandles, out int[] errors)
        {
            errors = null;
            return HRESULTS.E_FAIL;
        }

        public int Read(OPCDATASOURCE source, int[] serverHandles, out OPCItemState[] results)
        {
            results = null;
            return HRESULTS.E_FAIL;
        }

        public int Write(int[] serverHandles, object[] values, out int[] errors)
        {
            errors = null;
            return HRESULTS.E_FAIL;
        }

        internal int WriteVQT(ItemValue[] values)
        {
            return HRESULTS.E_FAIL;
        }

        public int SetClientHandles(int[] serverHandles, int[] clientHandles, out int[] errors)
        {
            errors = null;
            return HRESULTS.E_FAIL;
        }

        public int SetActiveState(int[] serverHandles, bool active, out int[] errors)
        {
            errors = null;
            return HRESULTS.E_FAIL;
        }

        public int AdviseIOPCDataCallback()
        {
            return HRESULTS.E_FAIL;
        }

        public int Remove(bool force)
        {
            DataChanged = null;
            return HRESULTS.S_OK;
        }
    }
}
