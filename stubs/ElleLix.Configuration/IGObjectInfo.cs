// Stand-in for the configuration side (ElleLix.Configuration), which is not part of this repository: what the repository tells of an object.
namespace ElleLix.Configuration
{
    /// <summary>
    /// An object of the configuration: its tagname, its name in the object hierarchy and within
    /// its container, and the template it derives from.
    /// </summary>
    public interface IGObjectInfo
    {
        string TagName { get; }

        string HierarchicalName { get; }

        string ContainedName { get; }

        int DerivedFromObjectID { get; }
    }
}
