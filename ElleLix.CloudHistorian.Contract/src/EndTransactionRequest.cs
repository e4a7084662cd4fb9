namespace ElleLix.CloudHistorian.Contract
{
    using System.Runtime.Serialization;

    /// <summary>
    /// Request object for ending a transaction.
    /// </summary>
    [DataContract(Name = "RR", Namespace = "NCH")]
    public class EndTransactionRequest : ProcessHistorianRequest
    {
    }
}
