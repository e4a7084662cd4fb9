// Stand-in for Opc.ItemIdentifier (OPC Foundation .NET API): an item's name and access path, with the client's and the server's handle.
namespace Opc
{
    public class ItemIdentifier
    {
        public string ItemName { get; set; }
        public string ItemPath { get; set; }
        public object ClientHandle { get; set; }
        public object ServerHandle { get; set; }

        public ItemIdentifier()
        {
        }

        public ItemIdentifier(ItemIdentifier item)
        {
            if (item != null)
            {
                ItemName = item.ItemName;
                ItemPath = item.ItemPath;
                ClientHandle = item.ClientHandle;
                ServerHandle = item.ServerHandle;
            }
        }
    }
}
