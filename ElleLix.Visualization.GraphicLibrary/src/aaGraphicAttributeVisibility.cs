namespace ElleLix.Visualization.GraphicLibrary
{
    /// <summary>
    /// Whether a custom property is seen from outside its graphic.
    /// </summary>
    public enum aaGraphicAttributeVisibility
    {
        Unknown,
        Public,
        Private
    }
}
