namespace ElleLix.CloudHistorian.Contract
{
    using System.Runtime.Serialization;

    /// <summary>
    /// Response object for opening a connection.
    /// </summary>
    [DataContract(Name = "OP", Namespace = "NCH")]
    public class OpenConnectionResponse : ProcessHistorianResponse
    {
    }
}
