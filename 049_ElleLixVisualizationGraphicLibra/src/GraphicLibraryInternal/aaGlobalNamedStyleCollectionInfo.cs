namespace ElleLix.Visualization.GraphicLibraryInternal
{
    /// <summary>
    /// The named styles of the configuration, which a hosting program hands to the graphic
    /// container host; the host only hands them on.
    /// </summary>
    public class aaGlobalNamedStyleCollectionInfo
    {
    }
}
