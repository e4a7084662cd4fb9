namespace ElleLix.CloudHistorian.Contract
{
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.Serialization;

    /// <summary>
    /// The Request for opening a connection.
    /// </summary>
    [DataContract(Name = "OR2", Namespace = "NCH")]
    public class OpenConnectionRequest2 : ProcessHistorianRequest
    {
        /// <summary>
        /// Gets or sets the bytes describing this client to the server.
        /// </summary>
        /// <value>The client info.</value>
        [DataMember(Name = "a")]
        [SuppressMessage("Microsoft.Performance", "CA1819:PropertiesShouldNotReturnArrays", Justification = "Backward comptability")]
        public byte[] ClientInfo { get; set; }
    }
}
