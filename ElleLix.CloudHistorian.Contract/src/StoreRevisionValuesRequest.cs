namespace ElleLix.CloudHistorian.Contract
{
    using System.Runtime.Serialization;

    /// <summary>
    /// Request object for storing revision values.
    /// </summary>
    [DataContract(Name = "QR", Namespace = "NCH")]
    public class StoreRevisionValuesRequest : ProcessHistorianRequest
    {
    }
}
