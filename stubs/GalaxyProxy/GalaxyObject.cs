// Stand-in for the galaxy proxy, which is not part of this repository: an object of the configuration.
namespace GalaxyProxy
{
    using ElleLix.Configuration;

    public class GalaxyObject : IGObjectInfo
    {
        public int Id { get; internal set; }

        public string TagName { get; internal set; }

        public string HierarchicalName { get; internal set; }

        public string ContainedName { get; internal set; }

        public int DerivedFromObjectID { get; internal set; }

        public Namespace Namespace { get; internal set; } = Namespace.Config;

        public bool IsTemplate { get; internal set; }

        public int CategoryId { get; internal set; }

        public bool IsCheckedOut { get; internal set; }
    }
}
