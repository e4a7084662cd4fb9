namespace ElleLix.CloudHistorian.Contract
{
    using System.Runtime.Serialization;

    /// <summary>
    /// Request object for updating the historian status.
    /// </summary>
    [DataContract(Name = "UQ", Namespace = "NCH")]
    public class UpdateStatusRequest : ProcessHistorianRequest
    {
    }
}
