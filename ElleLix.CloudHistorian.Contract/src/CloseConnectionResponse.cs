namespace ElleLix.CloudHistorian.Contract
{
    using System.Runtime.Serialization;

    /// <summary>
    /// Response object for closing a connection.
    /// </summary>
    [DataContract(Name = "BP", Namespace = "NCH")]
    public class CloseConnectionResponse : ProcessHistorianResponse
    {
    }
}
