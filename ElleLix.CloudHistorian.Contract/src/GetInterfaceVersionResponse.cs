namespace ElleLix.CloudHistorian.Contract
{
    using System.Runtime.Serialization;

    /// <summary>
    /// Response object for getting the interface version.
    /// </summary>
    [DataContract(Name = "VP", Namespace = "NCH")]
    public class GetInterfaceVersionResponse : ProcessHistorianResponse
    {
    }
}
