namespace ElleLix.CloudHistorian.Contract
{
    using System.Runtime.Serialization;

    /// <summary>
    /// Response object for checking for the existence of tags.
    /// </summary>
    [DataContract(Name = "CP", Namespace = "NCH")]
    public class CheckForExistenceOfTagsResponse : ProcessHistorianResponse
    {
    }
}
