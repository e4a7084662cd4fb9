// Stand-in for the configuration side (ElleLix.Configuration), which is not part of this repository: what an import does with an object that is already there.
namespace ElleLix.Configuration
{
    /// <summary>
    /// rai_NONE keeps the object that is there; rai_OVERWRITE replaces it with the imported one.
    /// </summary>
    public enum E_RESOLVE_VERSION_CONFLICT_ACTION
    {
        rai_NONE,
        rai_OVERWRITE
    }
}
