// Stand-in for the configuration side (ElleLix.Configuration), which is not part of this repository: a configuration repository as a service.
namespace ElleLix.Configuration
{
    public interface IGalaxyConfiguration
    {
        /// <summary>
        /// The repository's monitor of changed objects (an IProxyMonitor), or null where it has none.
        /// </summary>
        object GetProxyMonitor();

        /// <summary>
        /// The galaxy itself as an object (an IGObjectInfo named after the galaxy).
        /// </summary>
        object GetGalaxyProxy();

        /// <summary>
        /// The object of the name, or null.
        /// </summary>
        IGObjectInfo GetGObjectInfoFromName(string tagName, ElleLix.Core.Namespace nameSpace);

        /// <summary>
        /// Stores data of the whole galaxy (the editor's font mapping) under a name.
        /// </summary>
        void SetGalaxyData(string name, byte[] data);

        /// <summary>
        /// The data stored under the name, or null when there is none.
        /// </summary>
        byte[] GetGalaxyData(string name);
    }
}
