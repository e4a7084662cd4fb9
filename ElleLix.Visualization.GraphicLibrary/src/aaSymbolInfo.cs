namespace ElleLix.Visualization.GraphicLibrary
{
    /// <summary>
    /// What a graphic container host tells of a symbol it hands out: the object that owns it, by
    /// tagname, hierarchical and contained name, and the symbols it derives from and links to.
    /// </summary>
    public class aaSymbolInfo
    {
        public string OwningAutomationObjectName { get; set; }

        public string Tagname { get; set; }

        public string HierarchicalName { get; set; }

        public string ContainedName { get; set; }

        public int DefiningVisualElementId { get; set; }

        public int LinkedVisualElementId { get; set; }
    }
}
