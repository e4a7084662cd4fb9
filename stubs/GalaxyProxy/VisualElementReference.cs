// Stand-in for the galaxy proxy, which is not part of this repository: a reference to a visual element of the repository.
namespace GalaxyProxy
{
    using ElleLix.Visualization.GraphicLibraryInternal;

    public class VisualElementReference : IaaVisualElementReference
    {
        public int Id { get; set; }

        public string Name { get; set; }

        public string Type { get; set; }

        public string ContextObject { get; set; }
    }
}
