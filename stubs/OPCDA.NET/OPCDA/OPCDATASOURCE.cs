// Stand-in for the classic OPC DA client wrapper: OPCDA.OPCDATASOURCE, where a read takes its values.
namespace OPCDA
{
    public enum OPCDATASOURCE
    {
        OPC_DS_CACHE = 1,
        OPC_DS_DEVICE = 2,
    }
}
