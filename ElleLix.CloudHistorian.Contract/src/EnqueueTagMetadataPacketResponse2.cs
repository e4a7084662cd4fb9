namespace ElleLix.CloudHistorian.Contract
{
    using System.Runtime.Serialization;

    /// <summary>
    /// Response object for enqueueing a tag metadata packet to the ProcessHistorian
    /// </summary>
    [DataContract(Name = "MP2", Namespace = "NCH")]
    public class EnqueueTagMetadataPacketResponse2 : ProcessHistorianResponse
    {
        /// <summary>
        /// Gets or sets the tag status.
        /// </summary>
        /// <value>The tag status.</value>
        [DataMember(Name = "a")]
        public byte[] TagStatus { get; set; }
    }
}
