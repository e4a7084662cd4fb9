namespace ElleLix.CloudHistorian.Contract
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.Serialization;

    /// <summary>
    /// Request object for forwarding events snapshots.
    /// </summary>
    [DataContract(Name = "IER", Namespace = "NCH")]
    public class ForwardEventSnapshotRequest : ProcessHistorianRequest
    {
        /// <summary>
        /// Gets or sets the binary snapshot chunk to forward.
        /// </summary>
        /// <value>The snapshot chunk.</value>
        [DataMember(Name = "a")]
        [SuppressMessage("Microsoft.Performance", "CA1819:PropertiesShouldNotReturnArrays", Justification = "Backward comptability")]
        public byte[] SnapshotChunk { get; set; }

        /// <summary>
        /// Gets or sets the offset of the binary snapshot chunk.
        /// </summary>
        /// <value>The snapshot's binary chunk offset.</value>
        [DataMember(Name = "b")]
        public uint SnapshotChunkOffset { get; set; }

        /// <summary>
        /// Gets or sets the id of the snapshot to forward.
        /// </summary>
        /// <value>The id of the snapshot to forward.</value>
        [DataMember(Name = "c")]
        public Guid SnapshotId { get; set; }
    }
}
