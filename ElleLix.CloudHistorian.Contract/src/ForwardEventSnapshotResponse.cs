namespace ElleLix.CloudHistorian.Contract
{
    using System.Runtime.Serialization;

    /// <summary>
    /// Response object for forwarding events snapshots.
    /// </summary>
    [DataContract(Name = "IEP", Namespace = "NCH")]
    public class ForwardEventSnapshotResponse : ProcessHistorianResponse
    {
    }
}
