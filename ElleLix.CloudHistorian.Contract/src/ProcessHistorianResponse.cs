namespace ElleLix.CloudHistorian.Contract
{
    using System.Runtime.Serialization;

    /// <summary>
    /// Base of the response objects of the storage service.
    /// </summary>
    [DataContract(Name = "PHP", Namespace = "NCH")]
    public abstract class ProcessHistorianResponse
    {
    }
}
