namespace ElleLix.CloudHistorian.Contract
{
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.Serialization;

    /// <summary>
    /// Request object for updating event status
    /// </summary>
    [DataContract(Name = "UEQ", Namespace = "NCH")]
    public class UpdateEventStatusRequest : ProcessHistorianRequest
    {
        /// <summary>
        /// Gets or sets the client status.
        /// </summary>
        /// <value>The client status.</value>
        [DataMember(Name = "a")]
        [SuppressMessage("Microsoft.Performance", "CA1819:PropertiesShouldNotReturnArrays", Justification = "Backward comptability")]
        public byte[] ClientStatus { get; set; }
    }
}
