namespace ElleLix.Visualization.GraphicLibrary
{
    /// <summary>
    /// Which name of its owner a value display shows.
    /// </summary>
    public enum aaValueAnimationNameType
    {
        Unknown,
        Tagname,
        HierarchicalName,
        ContainedName,
        OwningObjectName
    }
}
