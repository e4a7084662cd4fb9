namespace ElleLix.Visualization.GraphicLibrary
{
    /// <summary>
    /// Version 7 of the host API; the library calls no member of it.
    /// </summary>
    public interface IGraphicContainerHost7 : IGraphicContainerHost6
    {
    }
}
