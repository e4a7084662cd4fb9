namespace ElleLix.CloudHistorian.Contract
{
    using System.Runtime.Serialization;

    /// <summary>
    /// Request object for forwarding a snapshot.
    /// </summary>
    [DataContract(Name = "IR", Namespace = "NCH")]
    public class ForwardSnapshotRequest : ProcessHistorianRequest
    {
    }
}
