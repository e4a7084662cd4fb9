namespace ElleLix.Visualization.GraphicLibrary
{
    using ElleLix.Visualization.GraphicLibraryInternal;

    /// <summary>
    /// The program that hosts graphics: it offers its services to them.
    /// </summary>
    public interface IGraphicContainerHost
    {
        IaaServices Services { get; }
    }
}
