// Stand-in for the data bus SDK: the outcome of a call for one item.
namespace Asb.Runtime.V3
{
    public struct ItemStatus
    {
        public ItemIdentity Item { get; set; }

        public ushort? ErrorCode { get; set; }

        public ASBStatus Status { get; set; }
    }
}
