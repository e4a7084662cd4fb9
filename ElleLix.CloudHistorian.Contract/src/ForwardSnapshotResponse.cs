namespace ElleLix.CloudHistorian.Contract
{
    using System.Runtime.Serialization;

    /// <summary>
    /// Response object for forwarding a snapshot.
    /// </summary>
    [DataContract(Name = "IP", Namespace = "NCH")]
    public class ForwardSnapshotResponse : ProcessHistorianResponse
    {
    }
}
