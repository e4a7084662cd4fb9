namespace ElleLix.CloudHistorian.Contract
{
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.Serialization;

    /// <summary>
    /// Request object for getting tag ids by tagname and source.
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
    [DataContract(Name = "GDQ", Namespace = "NCH")]
    public class GetTagidsByTagnameAndSourceRequest : ProcessHistorianRequest
    {
        /// <summary>
        /// Gets or sets the bytes that when converted to a string are the tag names followed by '.', that are 
        /// immediately followed the source, this is all followed by '\0'.
        /// </summary>
        /// <value>
        /// The tag names and sources as concatenated bytes.
        /// </value>
        [DataMember(Name = "t")]
        [SuppressMessage("Microsoft.Performance", "CA1819:PropertiesShouldNotReturnArrays", Justification = "Backward comptability")]
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Tagname", Justification = "Backward comptability")]
        public byte[] TagnameSourceIdBytes { get; set; }
    }
}
