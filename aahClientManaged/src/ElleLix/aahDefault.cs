namespace ElleLix
{
    /// <summary>
    /// Default connection settings of a new <see cref="HistorianConnectionArgs"/>.
    /// </summary>
    internal static class aahDefault
    {
        /// <summary>Network port of the Enhanced Historian Server.</summary>
        public const ushort Port = 5450;

        /// <summary>Network address of the Enhanced Historian Server: this machine.</summary>
        public const string ServerName = "localhost";

        /// <summary>Milliseconds before a request to the server times out.</summary>
        public const uint PacketTimeout = 5000;

        /// <summary>Free store forward disk space in MB; zero disables the check.</summary>
        public const uint StoreForwardFreeDiskSpace = 0;

        /// <summary>Minimum store forward duration in seconds; zero disables it.</summary>
        public const uint MinStoreForwardDuration = 0;

        /// <summary>Buffer memory for retrieval in MB.</summary>
        public const ushort BufferMemory = 64;
    }
}
