namespace ElleLix.Client.HostConfig
{
    using System;

    /// <summary>
    /// What the host program configures for the client libraries: the resolver of its services.
    /// </summary>
    public static class HostConfiguration
    {
        /// <summary>
        /// Gets or sets the host's service resolver; null when no host has set one.
        /// </summary>
        public static IServiceProvider DependencyResolver { get; set; }
    }
}
