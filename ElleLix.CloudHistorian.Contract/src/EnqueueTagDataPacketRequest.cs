namespace ElleLix.CloudHistorian.Contract
{
    using System.Runtime.Serialization;

    /// <summary>
    /// Request object for enqueuing a tag data packet.
    /// </summary>
    [DataContract(Name = "HR", Namespace = "NCH")]
    public class EnqueueTagDataPacketRequest : ProcessHistorianRequest
    {
    }
}
