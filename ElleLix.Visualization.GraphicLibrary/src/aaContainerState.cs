namespace ElleLix.Visualization.GraphicLibrary
{
    /// <summary>
    /// The steps a graphic goes through while it is opened at runtime.
    /// </summary>
    public enum aaContainerState
    {
        Ready,
        Loading,
        Initializing,
        Starting
    }
}
