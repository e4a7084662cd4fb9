namespace ElleLix.CloudHistorian.Contract
{
    using System.Runtime.Serialization;

    /// <summary>
    /// Request object for beginning a snapshot forward.
    /// </summary>
    [DataContract(Name = "JR", Namespace = "NCH")]
    public class ForwardSnapshotBeginRequest : ProcessHistorianRequest
    {
    }
}
