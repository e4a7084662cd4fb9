namespace ElleLix.CloudHistorian.Contract
{
    using System.Runtime.Serialization;

    /// <summary>
    /// Response object for starting a query.
    /// </summary>
    [DataContract(Name = "QSR", Namespace = "NCH")]
    public class StartQueryResponse : ProcessHistorianResponse
    {
    }
}
