namespace ElleLix.CloudHistorian.Contract
{
    using System.Runtime.Serialization;

    /// <summary>
    /// Structure for maintaining a set of statistics. 
    /// </summary>
    [DataContract(Name = "STATSVAL", Namespace = "NCH")]
    public class StatisticsValue
    {
        /// <summary>
        /// Gets or sets the stat name.
        /// </summary>
        /// <value>The stat name.</value>
        [DataMember(Name = "sn")]
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the stat value.
        /// </summary>
        /// <value>The stat value.</value>
        [DataMember(Name = "sv")]
        public object Value { get; set; }
    }
}
