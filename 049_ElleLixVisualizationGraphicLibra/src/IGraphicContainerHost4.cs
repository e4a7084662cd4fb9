namespace ElleLix.Visualization.GraphicLibrary
{
    /// <summary>
    /// Version 4 of the host API; the library calls no member of it.
    /// </summary>
    public interface IGraphicContainerHost4 : IGraphicContainerHost3
    {
    }
}
