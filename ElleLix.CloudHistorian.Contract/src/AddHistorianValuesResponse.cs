namespace ElleLix.CloudHistorian.Contract
{
    using System.Runtime.Serialization;

    /// <summary>
    /// Response object for adding historian values.
    /// </summary>
    [DataContract(Name = "FP", Namespace = "NCH")]
    public class AddHistorianValuesResponse : ProcessHistorianResponse
    {
    }
}
