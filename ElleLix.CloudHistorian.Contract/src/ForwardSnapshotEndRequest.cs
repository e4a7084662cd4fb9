namespace ElleLix.CloudHistorian.Contract
{
    using System.Runtime.Serialization;

    /// <summary>
    /// Request object for ending a snapshot forward.
    /// </summary>
    [DataContract(Name = "KR", Namespace = "NCH")]
    public class ForwardSnapshotEndRequest : ProcessHistorianRequest
    {
    }
}
