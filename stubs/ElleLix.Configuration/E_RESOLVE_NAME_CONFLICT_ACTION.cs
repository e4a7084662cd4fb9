// Stand-in for the configuration side (ElleLix.Configuration), which is not part of this repository: what an import does with an object whose name is taken by another kind of object.
namespace ElleLix.Configuration
{
    public enum E_RESOLVE_NAME_CONFLICT_ACTION
    {
        rai_NONE
    }
}
