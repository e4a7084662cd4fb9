namespace ElleLix.CloudHistorian.Contract
{
    using System.Runtime.Serialization;

    /// <summary>
    /// Request object for ending a query
    /// </summary>    
    [DataContract(Name = "QEQE", Namespace = "NCH")]
    public class EndEventQueryRequest : ProcessHistorianRequest
    {
        /// <summary>
        /// Gets or sets the query handle.
        /// </summary>
        /// <value>The query handle.</value>
        [DataMember(Name = "q")]
        public uint QueryHandle { get; set; }
    }
}
