namespace ElleLix.CloudHistorian.Contract
{
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.Serialization;

    /// <summary>
    /// the request for deleting the extended properties of tags
    /// </summary>
    [DataContract(Name = "DELTEPGREQ", Namespace = "NCH")]
    public class DeleteTagExtendedPropertyRequest : ProcessHistorianRequest
    {
        /// <summary>
        /// the groups for deleting, they can be many tags with separated property names
        /// </summary>
        [SuppressMessage("Microsoft.Performance", "CA1819:PropertiesShouldNotReturnArrays", Justification = "Backward comptability")]
        [DataMember(Name = "dtepgs")]
        public DeleteTagExtendedPropertyGroup[] DeleteTagExtendedPropertyGroups { get; set; }
    }
}
