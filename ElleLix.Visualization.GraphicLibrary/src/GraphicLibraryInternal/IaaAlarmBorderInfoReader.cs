namespace ElleLix.Visualization.GraphicLibraryInternal
{
    /// <summary>
    /// The service of the hosting program that reads the alarm border settings of the configuration; the graphic
    /// container host only hands it on.
    /// </summary>
    public interface IaaAlarmBorderInfoReader
    {
    }
}
