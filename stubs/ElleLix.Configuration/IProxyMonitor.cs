// Stand-in for the configuration side (ElleLix.Configuration), which is not part of this repository: the monitor of a repository's changed objects.
namespace ElleLix.Configuration
{
    public interface IProxyMonitor
    {
        void AddProxyListener(ProxyListener listener, int flags);

        /// <summary>
        /// The objects (IGObjectInfo) changed after the timestamp, their IDs, and the timestamp of
        /// the latest change.
        /// </summary>
        void GetProxiesAfterTimestamp2(long timestamp, out object[] proxies, out int[] ids, out long latestTimestamp);
    }
}
