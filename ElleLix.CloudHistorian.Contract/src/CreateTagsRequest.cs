namespace ElleLix.CloudHistorian.Contract
{
    using System.Runtime.Serialization;

    /// <summary>
    /// Request object for creating tags.
    /// </summary>
    [DataContract(Name = "DR", Namespace = "NCH")]
    public class CreateTagsRequest : ProcessHistorianRequest
    {
    }
}
