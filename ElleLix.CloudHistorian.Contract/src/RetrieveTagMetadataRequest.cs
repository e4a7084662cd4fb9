namespace ElleLix.CloudHistorian.Contract
{
    using System.Runtime.Serialization;

    /// <summary>
    /// Request object for retrieving tag metadata.
    /// </summary>
    [DataContract(Name = "ER", Namespace = "NCH")]
    public class RetrieveTagMetadataRequest : ProcessHistorianRequest
    {
    }
}
