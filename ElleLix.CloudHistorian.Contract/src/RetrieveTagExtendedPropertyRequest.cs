namespace ElleLix.CloudHistorian.Contract
{
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.Serialization;

    /// <summary>
    /// the request for retrieving the extended propteries for tags
    /// </summary>
    [DataContract(Name = "RTEPREQ", Namespace = "NCH")]
    public class RetrieveTagExtendedPropertyRequest : ProcessHistorianRequest
    {
        /// <summary>
        /// the target tag names to be retrieved
        /// </summary>
        [SuppressMessage("Microsoft.Performance", "CA1819:PropertiesShouldNotReturnArrays", Justification = "Backward comptability")]
        [DataMember(Name = "tn")]
        public string[] TagNames { get; set; }
    }
}
