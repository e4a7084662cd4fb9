namespace ElleLix.CloudHistorian.Contract
{
    using System.Runtime.Serialization;

    /// <summary>
    /// Response object for getting the next query result buffer.
    /// </summary>
    [DataContract(Name = "QNR", Namespace = "NCH")]
    public class GetNextQueryResultBufferResponse : ProcessHistorianResponse
    {
    }
}
