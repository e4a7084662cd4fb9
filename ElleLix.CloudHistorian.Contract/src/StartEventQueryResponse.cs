namespace ElleLix.CloudHistorian.Contract
{
    using System.Linq;
    using System.Runtime.Serialization;

    /// <summary>
    /// Response object from starting an event query
    /// </summary>    
    [DataContract(Name = "QSRE", Namespace = "NCH")]
    public class StartEventQueryResponse : ProcessHistorianResponse
    {
        /// <summary>
        /// Gets or sets the query handle.
        /// </summary>
        /// <value>The query handle.</value>
        [DataMember(Name = "h")]
        public uint QueryHandle { get; set; }

        /// <summary>
        /// Gets or sets the response buffer.
        /// </summary>
        /// <value>The response buffer.</value>
        [DataMember(Name = "q")]
        public byte[] ResponseBuffer { get; set; }
    }
}
