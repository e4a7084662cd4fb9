namespace ElleLix.CloudHistorian.Contract
{
    using System.Diagnostics.CodeAnalysis;
    using System.Linq;
    using System.Runtime.Serialization;

    /// <summary>
    /// the response of deleting the tag extended properties
    /// </summary>
    [DataContract(Name = "DELTEPRES", Namespace = "NCH")]
    public class DeleteTagExtendedPropertyResponse : ProcessHistorianResponse
    {
        /// <summary>
        /// failed results from deleting the tag extended properties
        /// </summary>
        [SuppressMessage("Microsoft.Performance", "CA1819:PropertiesShouldNotReturnArrays", Justification = "Backward comptability")]
        [DataMember(Name = "dr")]
        public TagExtendedPropertyResult[] FailedResults { get; set; }

        /// <summary>
        /// the operation status result
        /// </summary>
        [DataMember(Name = "ds")]
        public TagExtendedPropertyStatus OperationStatus { get; set; }

        /// <summary>
        /// the error messages returning to the caller
        /// </summary>
        [DataMember(Name = "dem")]
        public string ErrorMessage { get; set; }
    }
}
