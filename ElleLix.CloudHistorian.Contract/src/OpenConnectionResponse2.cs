namespace ElleLix.CloudHistorian.Contract
{
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.Serialization;

    /// <summary>
    /// The response object from opening a connection.
    /// </summary>
    [DataContract(Name = "OP2", Namespace = "NCH")]
    public class OpenConnectionResponse2 : ProcessHistorianResponse
    {
        /// <summary>
        /// Gets or sets the server info.
        /// </summary>
        /// <value>The server info.</value>
        [DataMember(Name = "a")]
        [SuppressMessage("Microsoft.Performance", "CA1819:PropertiesShouldNotReturnArrays", Justification = "Backward comptability")]
        public byte[] ServerInfo { get; set; }
    }
}
