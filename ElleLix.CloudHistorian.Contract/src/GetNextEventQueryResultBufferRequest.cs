namespace ElleLix.CloudHistorian.Contract
{
    using System.Runtime.Serialization;

    /// <summary>
    /// Request object for fetching the next event results buffer
    /// </summary>
    [DataContract(Name = "QNQE", Namespace = "NCH")]
    public class GetNextEventQueryResultBufferRequest : ProcessHistorianRequest
    {
        /// <summary>
        /// Gets or sets the query handle.
        /// </summary>
        /// <value>The query handle.</value>
        [DataMember(Name = "q")]
        public uint QueryHandle { get; set; }
    }
}
