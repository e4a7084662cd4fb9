namespace ElleLix.Visualization.GraphicLibraryPublic
{
    /// <summary>
    /// Lets a client control ask the graphic to show its error state again.
    /// </summary>
    public interface IUpdateErrorStatus
    {
        void Update();
    }
}
