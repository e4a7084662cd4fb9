namespace ElleLix.CloudHistorian.Contract
{
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.CompilerServices;
    using System.Runtime.Serialization;

    /// <summary>
    /// the request for adding extended properties of tag
    /// </summary>
    [DataContract(Name = "TEPREQ", Namespace = "NCH")]
    public class AddTagExtendedPropertyRequest : ProcessHistorianRequest
    {
        /// <summary>
        /// tag extended property group of tags, it should be the set of tags which have same tag extended property names
        /// </summary>
        [SuppressMessage("Microsoft.Performance", "CA1819:PropertiesShouldNotReturnArrays", Justification = "Backward comptability")]
        [DataMember(Name = "tepgs")]
        public TagExtendedPropertyGroup[] TagExtendedPropertyGroups { get; set; }
    }
}
