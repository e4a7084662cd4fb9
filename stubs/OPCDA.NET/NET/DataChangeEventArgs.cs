// Stand-in for the classic OPC DA client wrapper: OPCDA.NET.DataChangeEventArgs, the changed items of one group.
namespace OPCDA.NET
{
    public class DataChangeEventArgs : System.EventArgs
    {
        public int groupHandleClient;
        public OPCItemState[] sts;
    }
}
