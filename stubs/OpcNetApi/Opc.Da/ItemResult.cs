// Stand-in for Opc.Da.ItemResult (OPC Foundation .NET API): an item as the server took it, with the result.
namespace Opc.Da
{
    public class ItemResult : Item
    {
        public ResultID ResultID { get; set; }

        public ItemResult(Item item, ResultID resultID) : base(item)
        {
            ResultID = resultID;
        }
    }
}
