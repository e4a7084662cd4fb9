namespace ElleLix.Visualization.GraphicLibrary
{
    /// <summary>
    /// Whether graphics are edited or run.
    /// </summary>
    public enum aaGraphicManagerMode
    {
        Config,
        Runtime
    }
}
