namespace ElleLix.Visualization.GraphicLibraryInternal
{
    /// <summary>
    /// The configuration service of the hosting program; graphics only ask whether it is there.
    /// </summary>
    public interface IaaGalaxyConfiguration
    {
    }
}
