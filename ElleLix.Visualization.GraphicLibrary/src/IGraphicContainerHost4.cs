namespace ElleLix.Visualization.GraphicLibrary
{
    using ElleLix.Visualization.GraphicLibraryInternal;

    /// <summary>
    /// Version 4 of the host API: the named styles of the configuration.
    /// </summary>
    public interface IGraphicContainerHost4 : IGraphicContainerHost3
    {
        aaGlobalNamedStyleCollectionInfo GetNamedStyleCollectionTable();
    }
}
