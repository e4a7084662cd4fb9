namespace ElleLix.CloudHistorian.Contract
{
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.Serialization;

    /// <summary>
    /// Request object for enqueueing an event data packet across the ProcessHistorian service.
    /// </summary>
    [DataContract(Name = "HEDR", Namespace = "NCH")]
    public class EnqueueEventDataPacketRequest : ProcessHistorianRequest
    {
        /// <summary>
        /// Gets or sets the event data packet.
        /// </summary>
        /// <value>The event data packet.</value>
        [DataMember(Name = "d")]
        [SuppressMessage("Microsoft.Performance", "CA1819:PropertiesShouldNotReturnArrays", Justification = "Already Released. Cannot change the contract")]
        public byte[] SerializedBytes { get; set; }
    }
}
