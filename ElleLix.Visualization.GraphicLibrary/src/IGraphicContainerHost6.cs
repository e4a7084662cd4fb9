namespace ElleLix.Visualization.GraphicLibrary
{
    /// <summary>
    /// Version 6 of the host API; the library calls no member of it.
    /// </summary>
    public interface IGraphicContainerHost6 : IGraphicContainerHost5
    {
    }
}
