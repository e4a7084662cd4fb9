namespace ElleLix.CloudHistorian.Contract
{
    using System.Runtime.Serialization;

    /// <summary>
    /// Request object for closing a connection.
    /// </summary>
    [DataContract(Name = "BR", Namespace = "NCH")]
    public class CloseConnectionRequest : ProcessHistorianRequest
    {
    }
}
