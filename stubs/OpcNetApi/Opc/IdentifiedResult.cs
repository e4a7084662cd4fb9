// Stand-in for Opc.IdentifiedResult (OPC Foundation .NET API): the result of a call for one item.
namespace Opc
{
    public class IdentifiedResult : ItemIdentifier
    {
        public ResultID ResultID { get; set; }

        public IdentifiedResult(ItemIdentifier item, ResultID resultID) : base(item)
        {
            ResultID = resultID;
        }
    }
}
