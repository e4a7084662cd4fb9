namespace ElleLix.CloudHistorian.Contract
{
    using System.Runtime.Serialization;

    /// <summary>
    /// Request object for enqueuing a tag metadata packet.
    /// </summary>
    [DataContract(Name = "MR", Namespace = "NCH")]
    public class EnqueueTagMetadataPacketRequest : ProcessHistorianRequest
    {
    }
}
