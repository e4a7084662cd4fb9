namespace ElleLix.CloudHistorian.Contract
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.Serialization;

    /// <summary>
    /// Response object for ending an events snapshot forwarding operation.
    /// </summary>
    [DataContract(Name = "KEP", Namespace = "NCH")]
    public class ForwardEventSnapshotEndResponse : ProcessHistorianResponse
    {
        /// <summary>
        /// Gets or sets the event ids that were not found in the server snapshot.
        /// </summary>
        /// <value>The missing event ids.</value>
        [DataMember(Name = "T")]
        [SuppressMessage("Microsoft.Performance", "CA1819:PropertiesShouldNotReturnArrays", Justification = "Backward comptability")]
        public Guid[] MissingEventIds { get; set; }
    }
}
