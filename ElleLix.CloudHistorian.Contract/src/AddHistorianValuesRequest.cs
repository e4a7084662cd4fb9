namespace ElleLix.CloudHistorian.Contract
{
    using System.Runtime.Serialization;

    /// <summary>
    /// Request object for adding historian values.
    /// </summary>
    [DataContract(Name = "FR", Namespace = "NCH")]
    public class AddHistorianValuesRequest : ProcessHistorianRequest
    {
    }
}
