namespace ElleLix.CloudHistorian.Contract
{
    using System.Runtime.Serialization;

    /// <summary>
    /// Response object for ending a query.
    /// </summary>
    [DataContract(Name = "QER", Namespace = "NCH")]
    public class EndQueryResponse : ProcessHistorianResponse
    {
    }
}
