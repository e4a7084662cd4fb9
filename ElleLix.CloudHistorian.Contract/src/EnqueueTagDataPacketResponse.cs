namespace ElleLix.CloudHistorian.Contract
{
    using System.Runtime.Serialization;

    /// <summary>
    /// Response object for enqueuing a tag data packet.
    /// </summary>
    [DataContract(Name = "HP", Namespace = "NCH")]
    public class EnqueueTagDataPacketResponse : ProcessHistorianResponse
    {
    }
}
