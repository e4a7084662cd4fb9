namespace ElleLix.CloudHistorian.Contract
{
    using System.Runtime.Serialization;

    /// <summary>
    /// Response object for ending a query
    /// </summary>    
    [DataContract(Name = "QERE", Namespace = "NCH")]
    public class EndEventQueryResponse : ProcessHistorianResponse
    {
    }
}
