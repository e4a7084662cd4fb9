namespace ElleLix.CloudHistorian.Contract
{
    using System.Diagnostics.CodeAnalysis;
    using System.Linq;
    using System.Runtime.Serialization;

    /// <summary>
    /// Response object from querying for the next set of tags.
    /// </summary>
    [DataContract(Name = "QTLR", Namespace = "NCH")]
    public class QueryTagResponse : ProcessHistorianResponse
    {
        /// <summary>
        /// Gets or sets the query handle.
        /// </summary>
        /// <value>The query handle.</value>
        [DataMember(Name = "q")]
        public uint QueryHandle { get; set; }

        /// <summary>
        /// Gets or sets the tag names.
        /// </summary>
        /// <value>The tag names.</value>
        [DataMember(Name = "t")]
        [SuppressMessage("Microsoft.Performance", "CA1819:PropertiesShouldNotReturnArrays", Justification = "Backward comptability")]
        public string[] TagNames { get; set; }

        /// <summary>
        /// Gets or sets the next index.
        /// </summary>
        /// <value>The next index.</value>
        [DataMember(Name = "i")]
        public uint NextIndex { get; set; }

        /// <summary>
        /// Gets or sets the buffer containing the tag metadata.
        /// </summary>
        /// <value>The buffer containing the tag metadata.</value>
        [DataMember(Name = "tb")]
        [SuppressMessage("Microsoft.Performance", "CA1819:PropertiesShouldNotReturnArrays", Justification = "Backward comptability")]
        public byte[] TagMetadataBuffer { get; set; }
    }
}
