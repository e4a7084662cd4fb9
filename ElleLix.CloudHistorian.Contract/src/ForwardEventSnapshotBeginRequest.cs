namespace ElleLix.CloudHistorian.Contract
{
    using System;
    using System.Runtime.Serialization;

    /// <summary>
    /// Request object for beginning an event snapshot forwarding operation.
    /// </summary>
    [DataContract(Name = "JER", Namespace = "NCH")]
    public class ForwardEventSnapshotBeginRequest : ProcessHistorianRequest
    {
        /// <summary>
        /// Gets or sets the time the snapshot ends.
        /// </summary>
        /// <value>
        /// The time the snapshot ends.
        /// </value>
        [DataMember(Name = "a")]
        public DateTime EndTime { get; set; }

        /// <summary>
        /// Gets or sets the time the snapshot starts.
        /// </summary>
        /// <value>
        /// The time the snapshot starts.
        /// </value>
        [DataMember(Name = "b")]
        public DateTime StarTime { get; set; }

        /// <summary>
        /// Gets or sets the total size in bytes of the entire snapshot.
        /// </summary>
        /// <value>The total size of the entire snapshot, in bytes.</value>
        [DataMember(Name = "c")]
        public ulong TotalSize { get; set; }
    }
}
