// Stand-in for the classic OPC DA client wrapper: OPCDA.NET.OPCItemDef, the definition of an item to add to a group.
namespace OPCDA.NET
{
    using System.Runtime.InteropServices;

    public class OPCItemDef
    {
        public string ItemID;
        public string AccessPath;
        public bool Active;
        public int HandleClient;
        public VarEnum RequestedDataType;

        public OPCItemDef()
        {
        }

        public OPCItemDef(string itemID, bool active, int handleClient, VarEnum requestedDataType)
        {
            ItemID = itemID;
            Active = active;
            HandleClient = handleClient;
            RequestedDataType = requestedDataType;
        }
    }
}
