namespace ElleLix.CloudHistorian.Contract
{
    using System.Runtime.Serialization;

    /// <summary>
    /// Request object for ending a tag query.
    /// </summary>    
    [DataContract(Name = "ETQQ", Namespace = "NCH")]
    public class EndTagQueryRequest : ProcessHistorianRequest
    {
        /// <summary>
        /// Gets or sets the query handle.
        /// </summary>
        /// <value>The query handle.</value>
        [DataMember(Name = "q")]
        public uint QueryHandle { get; set; }
    }
}
