namespace ElleLix.CloudHistorian.Contract
{
    using System.Runtime.Serialization;

    /// <summary>
    /// Request object for starting a query.
    /// </summary>
    [DataContract(Name = "QSQ", Namespace = "NCH")]
    public class StartQueryRequest : ProcessHistorianRequest
    {
    }
}
