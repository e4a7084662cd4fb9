namespace ElleLix.CloudHistorian.Contract
{
    using System.Runtime.Serialization;

    /// <summary>
    /// Request object for opening a connection.
    /// </summary>
    [DataContract(Name = "OR", Namespace = "NCH")]
    public class OpenConnectionRequest : ProcessHistorianRequest
    {
    }
}
