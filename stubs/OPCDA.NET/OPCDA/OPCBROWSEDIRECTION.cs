// Stand-in for the classic OPC DA client wrapper: OPCDA.OPCBROWSEDIRECTION, how the browse position moves.
namespace OPCDA
{
    public enum OPCBROWSEDIRECTION
    {
        OPC_BROWSE_UP = 1,
        OPC_BROWSE_DOWN = 2,
        OPC_BROWSE_TO = 3,
    }
}
