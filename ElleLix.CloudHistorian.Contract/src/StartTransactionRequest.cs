namespace ElleLix.CloudHistorian.Contract
{
    using System.Runtime.Serialization;

    /// <summary>
    /// Request object for starting a transaction.
    /// </summary>
    [DataContract(Name = "PR", Namespace = "NCH")]
    public class StartTransactionRequest : ProcessHistorianRequest
    {
    }
}
