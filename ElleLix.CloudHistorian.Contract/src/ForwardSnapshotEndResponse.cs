namespace ElleLix.CloudHistorian.Contract
{
    using System.Runtime.Serialization;

    /// <summary>
    /// Response object for ending a snapshot forward.
    /// </summary>
    [DataContract(Name = "KP", Namespace = "NCH")]
    public class ForwardSnapshotEndResponse : ProcessHistorianResponse
    {
    }
}
