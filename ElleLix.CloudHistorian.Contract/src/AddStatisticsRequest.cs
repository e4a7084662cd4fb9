namespace ElleLix.CloudHistorian.Contract
{
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using System.Linq;
    using System.Runtime.Serialization;

    /// <summary>
    /// Request object for adding a set of statistics from a service.
    /// </summary>
    [DataContract(Name = "STATSREQ", Namespace = "NCH")]
    public class AddStatisticsRequest : ProcessHistorianRequest
    {
        /// <summary>
        /// Gets or sets the statistics.
        /// </summary>
        /// <value>The statistics.</value>
        [DataMember(Name = "svl")]
        public ICollection<StatisticsValue> Statistics { get; set; }
    }
}
