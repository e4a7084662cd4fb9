namespace ElleLix.CloudHistorian.Contract
{
    using System.Runtime.Serialization;

    /// <summary>
    /// Response object for beginning a snapshot forward.
    /// </summary>
    [DataContract(Name = "JP", Namespace = "NCH")]
    public class ForwardSnapshotBeginResponse : ProcessHistorianResponse
    {
    }
}
