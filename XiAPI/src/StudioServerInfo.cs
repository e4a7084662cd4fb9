using System;

namespace XiAPI
{
    /// <summary>
    /// The connection to one Xi server as its .xis file holds it: the discovery and server URLs,
    /// the endpoints chosen for each service, the protocol, the account and the timings.
    /// </summary>
    public class StudioServerInfo
    {
        public string ServerName { get; set; }
        public string DiscoveryUrl { get; set; }
        public string ServerUrl { get; set; }
        public string ReadUrl { get; set; }
        public string WriteUrl { get; set; }
        public string CallbackUrl { get; set; }
        public string PollUrl { get; set; }
        public string ResourceUrl { get; set; }
        public StudioXiProtocol Protocol { get; set; }
        public string Username { get; set; }
        public string Password { get; set; }
        /// <summary>Timeout of the server calls, in milliseconds.</summary>
        public uint TimeOut { get; set; } = 30000;
        /// <summary>Keep-alive rate of the opened endpoints, in milliseconds.</summary>
        public uint KeepAlive { get; set; } = 10000;
        /// <summary>True to have the server call back with data changes, false to poll it.</summary>
        public bool CallBackChecked { get; set; }
    }
}
