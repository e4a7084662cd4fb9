namespace ElleLix.CloudHistorian.Contract
{
    using System.Runtime.Serialization;

    /// <summary>
    /// Request object for ending a query.
    /// </summary>
    [DataContract(Name = "QEQ", Namespace = "NCH")]
    public class EndQueryRequest : ProcessHistorianRequest
    {
    }
}
