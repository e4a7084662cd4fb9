namespace ElleLix.CloudHistorian.Contract
{
    using System.Runtime.Serialization;

    /// <summary>
    /// Request object for checking for the existence of tags.
    /// </summary>
    [DataContract(Name = "CR", Namespace = "NCH")]
    public class CheckForExistenceOfTagsRequest : ProcessHistorianRequest
    {
    }
}
