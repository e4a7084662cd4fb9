namespace ElleLix.CloudHistorian.Contract
{
    using System.Runtime.Serialization;

    /// <summary>
    /// Response object for creating tags.
    /// </summary>
    [DataContract(Name = "DP", Namespace = "NCH")]
    public class CreateTagsResponse : ProcessHistorianResponse
    {
    }
}
