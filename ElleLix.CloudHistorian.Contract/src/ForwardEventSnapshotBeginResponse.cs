namespace ElleLix.CloudHistorian.Contract
{
    using System;
    using System.Runtime.Serialization;

    /// <summary>
    /// Response object for beginning an event snapshot forwarding operation.
    /// </summary>
    [DataContract(Name = "JEP", Namespace = "NCH")]
    public class ForwardEventSnapshotBeginResponse : ProcessHistorianResponse
    {
        /// <summary>
        /// Gets or sets the id of the snapshot to forward.
        /// </summary>
        /// <value>The id of the snapshot to forward.</value>
        [DataMember(Name = "a")]
        public Guid SnapshotId { get; set; }
    }
}
