namespace ElleLix.CloudHistorian.Contract
{
    using System;
    using System.Runtime.Serialization;

    /// <summary>
    /// Request object for ending an event snapshot forwarding operation.
    /// </summary>
    [DataContract(Name = "KER", Namespace = "NCH")]
    public class ForwardEventSnapshotEndRequest : ProcessHistorianRequest
    {
        /// <summary>
        /// Gets or sets the id of the snapshot to forward.
        /// </summary>
        /// <value>The id of the snapshot to forward.</value>
        [DataMember(Name = "a")]
        public Guid SnapshotId { get; set; }
    }
}
