// Stand-in for the data bus SDK: the completion of a write, by its write handle.
namespace Asb.Runtime.V3
{
    public class ItemWriteComplete
    {
        public uint? WriteHandle { get; set; }

        public ItemStatus[] Status { get; set; }
    }
}
