// Stand-in for the configuration side (ElleLix.Configuration), which is not part of this repository: what the repository tells of an object.
namespace ElleLix.Configuration
{
    /// <summary>
    /// An object of the configuration: its ID and tagname, its name in the object hierarchy and
    /// within its container, the template it derives from, its namespace and category, and
    /// whether it is a template or checked out.
    /// </summary>
    public interface IGObjectInfo
    {
        int Id { get; }

        string TagName { get; }

        string HierarchicalName { get; }

        string ContainedName { get; }

        int DerivedFromObjectID { get; }

        ElleLix.Core.Namespace Namespace { get; }

        bool IsTemplate { get; }

        int CategoryId { get; }

        bool IsCheckedOut { get; }
    }
}
