namespace ElleLix.Visualization.GraphicLibrary
{
    /// <summary>
    /// Where a symbol is kept: with an object, or in the library of visual elements.
    /// </summary>
    public enum aaGraphicLocation
    {
        Object,
        VisualElementLibrary
    }
}
