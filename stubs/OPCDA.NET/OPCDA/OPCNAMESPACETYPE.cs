// Stand-in for the classic OPC DA client wrapper: OPCDA.OPCNAMESPACETYPE, how a server's address space is organised.
namespace OPCDA
{
    public enum OPCNAMESPACETYPE
    {
        OPC_NS_HIERARCHIAL = 1,
        OPC_NS_FLAT = 2,
    }
}
