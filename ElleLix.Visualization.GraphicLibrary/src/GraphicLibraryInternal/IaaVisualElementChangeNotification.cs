namespace ElleLix.Visualization.GraphicLibraryInternal
{
    /// <summary>
    /// Tells that a visual element changed in the repository, with the name it had.
    /// </summary>
    public interface IaaVisualElementChangeNotification
    {
        int VisualElementId { get; }

        string OldVisualElementName { get; }
    }
}
