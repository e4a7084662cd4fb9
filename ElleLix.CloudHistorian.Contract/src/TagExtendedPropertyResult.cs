namespace ElleLix.CloudHistorian.Contract
{
    using System.Runtime.Serialization;

    /// <summary>
    /// Define extended property result
    /// </summary>
    [DataContract(Name = "TEPT", Namespace = "NCH")]
    public class TagExtendedPropertyResult
    {
        /// <summary>
        /// error message of this result
        /// </summary>
        [DataMember(Name = "e")]
        public string ErrorMessage { get; set; }

        /// <summary>
        /// target tag name of this result
        /// </summary>
        [DataMember(Name = "tn")]
        public string TagName { get; set; }

        /// <summary>
        /// the error code returned to the caller
        /// </summary>
        [DataMember(Name = "he")]
        public HistorianError Error { get; set; }
    }

    /// <summary>
    /// Define the operation status for TagExtendedPropertyResult
    /// </summary>
    public enum TagExtendedPropertyStatus
    {
        /// <summary>
        /// status of Unknown
        /// </summary>
        Unknown = 0,

        /// <summary>
        /// status of Success
        /// </summary>
        Success = 1,

        /// <summary>
        /// status of PartiallySucceeded
        /// </summary>
        PartiallySucceeded = 2,

        /// <summary>
        /// status of Failed
        /// </summary>
        Failed = 3
    }
}
