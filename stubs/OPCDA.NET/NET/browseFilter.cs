// Stand-in for the classic OPC DA client wrapper: OPCDA.NET.browseFilter, which elements a DA 3 browse returns.
namespace OPCDA.NET
{
    public enum browseFilter
    {
        all = 1,
        branch = 2,
        item = 3,
    }
}
