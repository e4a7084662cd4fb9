namespace ElleLix.CloudHistorian.Contract
{
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.Serialization;

    /// <summary>
    /// Response object for getting tag ids by tagname and source.
    /// </summary>
    [SuppressMessage(
        "Microsoft.Naming", 
        "CA1704:IdentifiersShouldBeSpelledCorrectly", 
        MessageId = "Tagname", 
        Justification = "Backward comptability")]
    [SuppressMessage(
        "Microsoft.Naming", 
        "CA1704:IdentifiersShouldBeSpelledCorrectly", 
        MessageId = "Tagids", 
        Justification = "Backward comptability")]
    [DataContract(Name = "GDR", Namespace = "NCH")]
    public class GetTagidsByTagnameAndSourceResponse : ProcessHistorianResponse
    {
        /// <summary>
        /// Gets or sets the bytes that when converted to a string are the tags found, each separated by '\0'.
        /// </summary>
        /// <value>
        /// The tag ids as concatenated bytes.
        /// </value>
        [DataMember(Name = "i")]
        [SuppressMessage("Microsoft.Performance", "CA1819:PropertiesShouldNotReturnArrays", Justification = "Backward comptability")]
        public byte[] TagIdBytes { get; set; }
    }
}
