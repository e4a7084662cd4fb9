// Stand-in for the configuration side (ElleLix.Configuration), which is not part of this repository: a listener a proxy monitor tells of changes.
namespace ElleLix.Configuration
{
    public class ProxyListener
    {
        public delegate void ProxyChangedInGalaxy(long newTimestamp);

        /// <summary>
        /// Raised with the timestamp of the latest change.
        /// </summary>
        public event ProxyChangedInGalaxy ProxyChangedNotification;
    }
}
