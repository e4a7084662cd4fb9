namespace ElleLix.Visualization.GraphicLibrary
{
    /// <summary>
    /// Whether custom properties belong to a graphic (a symbol's own definition) or to a container
    /// element that overrides them.
    /// </summary>
    public enum aaGraphicManagerHost
    {
        Graphic,
        Container
    }
}
