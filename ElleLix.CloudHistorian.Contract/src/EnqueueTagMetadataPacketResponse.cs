namespace ElleLix.CloudHistorian.Contract
{
    using System.Runtime.Serialization;

    /// <summary>
    /// Response object for enqueuing a tag metadata packet.
    /// </summary>
    [DataContract(Name = "MP", Namespace = "NCH")]
    public class EnqueueTagMetadataPacketResponse : ProcessHistorianResponse
    {
    }
}
