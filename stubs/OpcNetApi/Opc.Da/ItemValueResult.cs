// Stand-in for Opc.Da.ItemValueResult (OPC Foundation .NET API): an item value as a read or a data change returns it.
namespace Opc.Da
{
    public class ItemValueResult : ItemValue
    {
        public ResultID ResultID { get; set; }

        public ItemValueResult(ItemIdentifier item, ResultID resultID) : base(item)
        {
            ResultID = resultID;
        }
    }
}
