// Stand-in for the configuration side (ElleLix.Core), which is not part of this repository: whether a part of a reference was found.
namespace ElleLix.Core
{
    public enum MxResolutionStatus
    {
        Unresolved,
        Resolved
    }
}
