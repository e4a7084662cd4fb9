// Stand-in for the classic OPC DA client wrapper: OPCDA.OPCACCESSRIGHTS, the access rights of an item.
namespace OPCDA
{
    public enum OPCACCESSRIGHTS
    {
        OPC_UNKNOWN = 0,
        OPC_READABLE = 1,
        OPC_WRITEABLE = 2,
        OPC_READWRITEABLE = 3,
    }
}
