namespace ElleLix.Visualization.GraphicLibraryPublic
{
    /// <summary>
    /// The hosted control an element shows.
    /// </summary>
    public interface IControlContext
    {
        object Control { get; }
    }
}
