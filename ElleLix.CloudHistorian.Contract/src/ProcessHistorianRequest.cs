namespace ElleLix.CloudHistorian.Contract
{
    using System.Runtime.Serialization;

    /// <summary>
    /// Base of the request objects of the storage service.
    /// </summary>
    [DataContract(Name = "PHQ", Namespace = "NCH")]
    public abstract class ProcessHistorianRequest
    {
    }
}
