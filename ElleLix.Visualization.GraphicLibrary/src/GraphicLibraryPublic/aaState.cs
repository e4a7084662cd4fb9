namespace ElleLix.Visualization.GraphicLibraryPublic
{
    /// <summary>
    /// The pressed state of a button-like element.
    /// </summary>
    public enum aaState
    {
        Up,
        Down
    }
}
