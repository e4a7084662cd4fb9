namespace ElleLix.CloudHistorian.Contract
{
    using System.Runtime.Serialization;

    /// <summary>
    /// Response object for starting a transaction.
    /// </summary>
    [DataContract(Name = "PP", Namespace = "NCH")]
    public class StartTransactionResponse : ProcessHistorianResponse
    {
    }
}
