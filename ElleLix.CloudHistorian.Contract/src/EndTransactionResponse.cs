namespace ElleLix.CloudHistorian.Contract
{
    using System.Runtime.Serialization;

    /// <summary>
    /// Response object for ending a transaction.
    /// </summary>
    [DataContract(Name = "RP", Namespace = "NCH")]
    public class EndTransactionResponse : ProcessHistorianResponse
    {
    }
}
