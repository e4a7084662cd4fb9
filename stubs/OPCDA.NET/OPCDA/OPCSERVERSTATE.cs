// Stand-in for the classic OPC DA client wrapper: OPCDA.OPCSERVERSTATE, the state a server reports.
namespace OPCDA
{
    public enum OPCSERVERSTATE
    {
        OPC_STATUS_RUNNING = 1,
        OPC_STATUS_FAILED = 2,
        OPC_STATUS_NOCONFIG = 3,
        OPC_STATUS_SUSPENDED = 4,
        OPC_STATUS_TEST = 5,
    }
}
