// Stand-in for the classic OPC DA client wrapper: OPCDA.OPCBROWSETYPE, what a browse of the current branch lists.
namespace OPCDA
{
    public enum OPCBROWSETYPE
    {
        OPC_BRANCH = 1,
        OPC_LEAF = 2,
        OPC_FLAT = 3,
    }
}
