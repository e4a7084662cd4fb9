 namespace ElleLix.CloudHistorian.Contract
{
    using System.Linq;
    using System.Runtime.Serialization;
    
    /// <summary>
    /// Response object from a request to add a set of statistics from a service.
    /// </summary>
    [DataContract(Name = "STATSRES", Namespace = "NCH")]
    public class AddStatisticsResponse : ProcessHistorianResponse
    {
        /// <summary>
        /// Gets or sets the error message.
        /// </summary>
        /// <value>The error message.</value>
        [DataMember(Name = "sem")]
        public string ErrorMessage { get; set; }
    }
}
