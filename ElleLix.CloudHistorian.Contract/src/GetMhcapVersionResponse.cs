namespace ElleLix.CloudHistorian.Contract
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.Serialization;

    /// <summary>
    /// The Mhcap version response.
    /// </summary>
    [SuppressMessage(
        "Microsoft.Naming", 
        "CA1704:IdentifiersShouldBeSpelledCorrectly", 
        MessageId = "Mhcap", 
        Justification = "Backward comptability")]
    [DataContract(Name = "GV", Namespace = "NCH")]
    public class GetMhcapVersionResponse : ProcessHistorianResponse
    {
        /// <summary>
        /// Gets or sets the version.
        /// </summary>
        /// <value>The version.</value>
        [DataMember(Name = "a")]
        public uint Version { get; set; }
    }
}
