namespace ElleLix.Visualization.GraphicLibraryPublic
{
    /// <summary>
    /// Tells a hosted client control when its graphic starts, is shown, is hidden and shuts down.
    /// </summary>
    public interface IRuntimeEvents
    {
        void OnStartup();

        void OnShow();

        void OnHide();

        void OnShutDown();
    }
}
