namespace ElleLix.Client.HostContracts
{
    /// <summary>
    /// The host's event aggregator, which passes events of the client libraries on to the host.
    /// </summary>
    public interface IClientEventAggregator
    {
        /// <summary>
        /// Publishes an event; the key names its source, such as a data connection's connection string.
        /// </summary>
        void PublishEvent(string key, int value);
    }
}
