namespace ElleLix.CloudHistorian.Contract
{
    using System.Runtime.Serialization;

    /// <summary>
    /// Request object for starting an event query
    /// </summary>    
    [DataContract(Name = "QSQE", Namespace = "NCH")]
    public class StartEventQueryRequest : ProcessHistorianRequest
    {
        /// <summary>
        /// Gets or sets the type of the request.
        /// </summary>
        /// <value>The type of the request.</value>
        [DataMember(Name = "t")]
        public ushort RequestType { get; set; }

        /// <summary>
        /// Gets or sets the request bytes.
        /// </summary>
        /// <value>The request bytes.</value>
        [DataMember(Name = "b")]
        public byte[] RequestBytes { get; set; }
    }
}
