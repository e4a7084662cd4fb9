// Stand-in for the galaxy proxy, which is not part of this repository: a visual element of the repository (a symbol, client control or widget) with its stored definition.
namespace GalaxyProxy
{
    using System.Collections.Generic;
    using ElleLix.Visualization.GraphicLibraryInternal;

    /// <summary>
    /// A visual element as the repository keeps it: its name within its object (or in the
    /// library, for none), its type, its stored definition and thumbnail, and the elements it
    /// embeds ("Type:Name" as the definition names them, seen from its object).
    /// </summary>
    public class VisualElement : IaaVisualElementData, IaaVisualElementDescription
    {
        internal readonly List<VisualElementReference> m_embedded = new List<VisualElementReference>();

        public int Id { get; internal set; }

        public string Name { get; internal set; }

        public string Type { get; internal set; }

        public GalaxyObject Owner { get; internal set; }

        public byte[] Definition { get; internal set; }

        public byte[] Thumbnail { get; set; }

        public int DefiningVisualElementId { get; set; }

        public int LinkedVisualElementId { get; set; }

        /// <summary>
        /// The name the repository knows the element by: "Tagname.Name" for an object's, the
        /// name alone in the library.
        /// </summary>
        public string FullName
        {
            get { return Owner != null ? Owner.TagName + "." + Name : Name; }
        }

        public IaaVisualElementDescription GetVisualElementDescription() { return this; }

        public byte[] GetVisualElementDefinition() { return Definition; }

        public IaaVisualElementReference[] GetVisualElementReferences() { return m_embedded.ToArray(); }

        public int GetLinkedVisualElementId() { return LinkedVisualElementId; }

        public byte[] GetThumbnail() { return Thumbnail; }

        public string GetName() { return FullName; }

        public int GetVisualElementId() { return Id; }

        public bool IsLibraryVisualElement() { return Owner == null; }

        public string GetGObjectTagname() { return Owner != null ? Owner.TagName : string.Empty; }

        public string GetVisualElementType() { return Type; }

        public int GetGObjectId() { return Owner != null ? Owner.Id : 0; }

        public int GetDefiningVisualElementId() { return DefiningVisualElementId; }
    }
}
