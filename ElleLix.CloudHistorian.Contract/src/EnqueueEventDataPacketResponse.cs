namespace ElleLix.CloudHistorian.Contract
{
    using System.Runtime.Serialization;

    /// <summary>
    /// Response object for enqueueing an event data packet across the ProcessHistorian service
    /// </summary>
    [DataContract(Name = "HEDP", Namespace = "NCH")]
    public class EnqueueEventDataPacketResponse : ProcessHistorianResponse
    {
    }
}
