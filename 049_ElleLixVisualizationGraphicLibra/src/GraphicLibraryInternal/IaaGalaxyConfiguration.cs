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
    }
}
