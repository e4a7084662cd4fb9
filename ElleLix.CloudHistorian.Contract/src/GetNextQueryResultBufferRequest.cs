namespace ElleLix.CloudHistorian.Contract
{
    using System.Runtime.Serialization;

    /// <summary>
    /// Request object for getting the next query result buffer.
    /// </summary>
    [DataContract(Name = "QNQ", Namespace = "NCH")]
    public class GetNextQueryResultBufferRequest : ProcessHistorianRequest
    {
    }
}
