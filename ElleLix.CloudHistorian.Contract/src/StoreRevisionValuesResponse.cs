namespace ElleLix.CloudHistorian.Contract
{
    using System.Runtime.Serialization;

    /// <summary>
    /// Response object for storing revision values.
    /// </summary>
    [DataContract(Name = "QP", Namespace = "NCH")]
    public class StoreRevisionValuesResponse : ProcessHistorianResponse
    {
    }
}
