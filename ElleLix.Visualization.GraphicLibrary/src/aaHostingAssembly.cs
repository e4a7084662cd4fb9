namespace ElleLix.Visualization.GraphicLibrary
{
    /// <summary>
    /// The program that hosts a running graphic.
    /// </summary>
    public enum aaHostingAssembly
    {
        Unknown,
        InTouch
    }
}
