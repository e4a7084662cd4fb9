namespace ElleLix.CloudHistorian.Contract
{
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.Serialization;

    /// <summary>
    /// the response of adding extended property of tags, there will be failed results after calling this API
    /// </summary>
    [DataContract(Name = "TEPRES", Namespace = "NCH")]
    public class AddTagExtendedPropertyResponse : ProcessHistorianResponse
    {
        /// <summary>
        /// this is the failed results for adding tag extended property
        /// </summary>
        [SuppressMessage("Microsoft.Performance", "CA1819:PropertiesShouldNotReturnArrays", Justification = "Backward comptability")]
        [DataMember(Name = "r")]
        public TagExtendedPropertyResult[] FailedResults { get; set; }

        /// <summary>
        /// the operation status result
        /// </summary>
        [DataMember(Name = "s")]
        public TagExtendedPropertyStatus OperationStatus { get; set; }

        /// <summary>
        /// the error messages returning to the caller
        /// </summary>
        [DataMember(Name = "em")]
        public string ErrorMessage { get; set; }
    }
}
