namespace ElleLix.Visualization.GraphicLibrary
{
    /// <summary>
    /// Version 3 of the host API; the library calls no member of it.
    /// </summary>
    public interface IGraphicContainerHost3 : IGraphicContainerHost2
    {
    }
}
