namespace ElleLix.CloudHistorian.Contract
{
    using System.Runtime.Serialization;

    /// <summary>
    /// The error code returned to the caller.
    /// </summary>
    [DataContract(Name = "HE", Namespace = "NCH")]
    public class HistorianError
    {
        /// <summary>
        /// Gets or sets the error code.
        /// </summary>
        /// <value>The error code.</value>
        [DataMember(Name = "c")]
        public ErrorCode Code { get; set; }
    }
}
