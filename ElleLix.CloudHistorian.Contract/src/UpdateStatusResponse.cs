namespace ElleLix.CloudHistorian.Contract
{
    using System.Runtime.Serialization;

    /// <summary>
    /// Response object for updating the historian status.
    /// </summary>
    [DataContract(Name = "UR", Namespace = "NCH")]
    public class UpdateStatusResponse : ProcessHistorianResponse
    {
    }
}
