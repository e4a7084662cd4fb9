namespace ElleLix.CloudHistorian.Contract
{
    using System.Runtime.Serialization;

    /// <summary>
    /// Response object for retrieving tag metadata.
    /// </summary>
    [DataContract(Name = "EP", Namespace = "NCH")]
    public class RetrieveTagMetadataResponse : ProcessHistorianResponse
    {
    }
}
