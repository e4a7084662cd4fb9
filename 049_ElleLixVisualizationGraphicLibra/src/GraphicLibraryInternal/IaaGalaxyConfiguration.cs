namespace ElleLix.Visualization.GraphicLibraryInternal
{
    using ElleLix.Configuration;

    /// <summary>
    /// The configuration service of the hosting program: it tells of the objects of the
    /// configuration, by ID or by name.
    /// </summary>
    public interface IaaGalaxyConfiguration
    {
        IGObjectInfo GetGObjectInfoFromID(ref int objectId);

        IGObjectInfo GetGObjectInfoFromName(string tagName, Namespace nameSpace);

        /// <summary>
        /// The configuration object of the hosting program, which hosted client controls may use.
        /// </summary>
        object GalaxyConfiguration { get; }
    }
}
