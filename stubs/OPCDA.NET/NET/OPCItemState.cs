// Stand-in for the classic OPC DA client wrapper: OPCDA.NET.OPCItemState, value, quality and file-time stamp of one item.
namespace OPCDA.NET
{
    public class OPCItemState
    {
        public int HandleClient;
        public object DataValue;
        public short Quality;
        public long TimeStamp;
        public int Error;
    }
}
