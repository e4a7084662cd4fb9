namespace ElleLix.Visualization.GraphicLibrary
{
    /// <summary>
    /// How much of a display container is set up when it is made: all of it, or only what a
    /// popup's symbol needs.
    /// </summary>
    public enum aaInitializationMode
    {
        Full,
        Partial
    }
}
