namespace ElleLix.CloudHistorian.Contract
{
    using System.Runtime.Serialization;

    /// <summary>
    /// Request object for querying for the next set of tags.
    /// </summary>    
    [DataContract(Name = "QTLQ", Namespace = "NCH")]
    public class QueryTagRequest : ProcessHistorianRequest
    {
        /// <summary>
        /// Gets or sets the query handle.
        /// </summary>
        /// <value>The query handle.</value>
        [DataMember(Name = "q")]
        public uint QueryHandle { get; set; }

        /// <summary>
        /// Gets or sets the type of the query.
        /// </summary>
        /// <value>The type of the query.</value>
        [DataMember(Name = "t")]
        public ushort QueryType { get; set; }

        /// <summary>
        /// Gets or sets the index of the start.
        /// </summary>
        /// <value>The index of the start.</value>
        [DataMember(Name = "s")]
        public uint StartIndex { get; set; }

        /// <summary>
        /// Gets or sets the tag count.
        /// </summary>
        /// <value>The tag count.</value>
        [DataMember(Name = "c")]
        public uint TagCount { get; set; }
    }
}
