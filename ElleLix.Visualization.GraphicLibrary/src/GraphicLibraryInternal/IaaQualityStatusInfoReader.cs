namespace ElleLix.Visualization.GraphicLibraryInternal
{
    /// <summary>
    /// The service of the hosting program that reads the quality and status display settings of the configuration; the graphic
    /// container host only hands it on.
    /// </summary>
    public interface IaaQualityStatusInfoReader
    {
    }
}
