using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace ElleLix.Client.HostConfig
{
    /// <summary>
    /// What the host program configures for the client libraries: the resolver of its services, and
    /// the named paths of the InTouchConfig text, e.g. <c>{ OutputPath: "C:\App\web", StylesPath: "C:\App\web" }</c>.
    /// </summary>
    public sealed class HostConfiguration : IDisposable
    {
        private readonly Dictionary<string, string> paths = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        private HostConfiguration(string configuration)
        {
            // Each entry is a name, a colon and a quoted value; the value ends at the next quote.
            foreach (Match entry in Regex.Matches(configuration ?? string.Empty, "(\\w+)\\s*:\\s*\"([^\"]*)\""))
            {
                this.paths[entry.Groups[1].Value] = entry.Groups[2].Value;
            }
        }

        /// <summary>
        /// Gets or sets the host's service resolver; null when no host has set one.
        /// </summary>
        public static IServiceProvider DependencyResolver { get; set; }

        /// <summary>
        /// The configuration in use; null before Load and after Dispose.
        /// </summary>
        public static HostConfiguration Instance { get; private set; }

        /// <summary>
        /// Makes the configuration read from <paramref name="configuration"/> the one in use.
        /// </summary>
        public static HostConfiguration Load(string configuration)
        {
            Instance?.Dispose();
            Instance = new HostConfiguration(configuration);
            return Instance;
        }

        /// <summary>
        /// The path configured under <paramref name="name"/>, or null.
        /// </summary>
        public string GetPath(string name)
        {
            string path;
            return this.paths.TryGetValue(name, out path) ? path : null;
        }

        public void Dispose()
        {
            this.paths.Clear();
            if (Instance == this)
            {
                Instance = null;
            }
        }
    }
}
