namespace ElleLix.CloudHistorian.Contract
{
    using System.Linq;
    using System.Runtime.Serialization;

    /// <summary>
    /// Response object from a call to beginning a tag query.
    /// </summary>
    [DataContract(Name = "TLQQ", Namespace = "NCH")]
    public class StartTagQueryResponse : ProcessHistorianResponse
    {
        /// <summary>
        /// Gets or sets the query handle.
        /// </summary>
        /// <value>The query handle.</value>
        [DataMember(Name = "h")]
        public uint QueryHandle { get; set; }

        /// <summary>
        /// Gets or sets the tag count.
        /// </summary>
        /// <value>The tag count.</value>
        [DataMember(Name = "c")]
        public uint TagCount { get; set; }
    }
}
