namespace ElleLix.CloudHistorian.Contract
{
    using System.Runtime.Serialization;

    /// <summary>
    /// Request object for beginning a tag query.
    /// </summary>    
    [DataContract(Name = "TLQR", Namespace = "NCH")]
    public class StartTagQueryRequest : ProcessHistorianRequest
    {
        /// <summary>
        /// Gets or sets the filter.
        /// </summary>
        /// <value>The filter.</value>
        [DataMember(Name = "f")]
        public string Filter { get; set; }

        /// <summary>
        /// Gets or sets the timeline query identifier.
        /// </summary>
        /// <value>The timeline query identifier.</value>
        [DataMember(Name = "qi")]
        public uint QueryId { get; set; }
    }
}
