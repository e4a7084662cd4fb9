namespace ElleLix.Visualization.GraphicLibrary
{
    /// <summary>
    /// The worst state found while collecting the status of an element.
    /// </summary>
    public enum aaErrorState
    {
        None,
        Warning,
        Error
    }
}
