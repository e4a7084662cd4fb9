namespace ElleLix.CloudHistorian.Contract
{
    using System.Runtime.Serialization;

    /// <summary>
    /// Response object to return the next event results buffer
    /// </summary>
    [DataContract(Name = "QNRE", Namespace = "NCH")]
    public class GetNextEventQueryResultBufferResponse : ProcessHistorianResponse
    {
        /// <summary>
        /// Translated results buffer that gets sent back to the client to use
        /// </summary>
        /// <value>The result buffer.</value>
        [DataMember(Name = "r")]
        public byte[] ResultBuffer { get; set; }
    }
}
