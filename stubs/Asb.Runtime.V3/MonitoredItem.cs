// Stand-in for the data bus SDK: an item a subscription monitors.
namespace Asb.Runtime.V3
{
    public class MonitoredItem
    {
        public bool Active { get; set; }

        public ulong SampleInterval { get; set; }

        public ItemIdentity Item { get; set; }
    }
}
