namespace ElleLix.CloudHistorian.Contract
{
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.Serialization;

    /// <summary>
    /// the resposne of retrieveing tag extended properties
    /// </summary>
    [DataContract(Name = "RTEPP", Namespace = "NCH")]
    public class RetrieveTagExtendedPropertyResponse : ProcessHistorianResponse
    {
        /// <summary>
        /// the retrieved results grouped by tag extended properties
        /// </summary>
        [SuppressMessage("Microsoft.Performance", "CA1819:PropertiesShouldNotReturnArrays", Justification = "Backward comptability")]
        [DataMember(Name = "tepgs")]
        public TagExtendedPropertyGroup[] TagExtendedProperties { get; set; }
    }
}
