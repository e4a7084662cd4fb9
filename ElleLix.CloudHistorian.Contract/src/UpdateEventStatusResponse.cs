namespace ElleLix.CloudHistorian.Contract
{
    using System.Diagnostics.CodeAnalysis;
    using System.Linq;
    using System.Runtime.Serialization;

    /// <summary>
    /// Response object from updating event status
    /// </summary>
    [DataContract(Name = "UER", Namespace = "NCH")]
    public class UpdateEventStatusResponse : ProcessHistorianResponse
    {
        /// <summary>
        /// Gets or sets the server status.
        /// </summary>
        /// <value>The server status.</value>
        [DataMember(Name = "a")]
        [SuppressMessage("Microsoft.Performance", "CA1819:PropertiesShouldNotReturnArrays", Justification = "Backward comptability")]
        public byte[] ServerStatus { get; set; }
    }
}
