namespace ElleLix.Visualization.GraphicLibrary
{
    /// <summary>
    /// Version 5 of the host API; the library calls no member of it.
    /// </summary>
    public interface IGraphicContainerHost5 : IGraphicContainerHost4
    {
    }
}
