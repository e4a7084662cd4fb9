namespace ElleLix.Visualization.GraphicLibraryPublic
{
    /// <summary>
    /// Gives a running client control its name as the window that shows it knows it.
    /// </summary>
    public interface IContainerHost
    {
        void GetFullyQualifiedName(out string sfullyqyalifiedname);
    }
}
