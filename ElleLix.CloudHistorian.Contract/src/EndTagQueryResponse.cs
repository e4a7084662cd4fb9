namespace ElleLix.CloudHistorian.Contract
{
    using System.Linq;
    using System.Runtime.Serialization;

    /// <summary>
    /// The object returned from an end tag query call.
    /// </summary>
    [DataContract(Name = "ETQR", Namespace = "NCH")]
    public class EndTagQueryResponse : ProcessHistorianResponse
    {
    }
}
