namespace ElleLix.CloudHistorian.Contract
{
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.Serialization;

    /// <summary>
    /// the group for deleting the tag extended properties
    /// </summary>
    [DataContract(Name = "DELTEPG", Namespace = "NCH")]
    public class DeleteTagExtendedPropertyGroup
    {
        /// <summary>
        /// name of the tag to be deleted the tag extended properties
        /// </summary>
        [DataMember(Name = "dtn")]
        public string TagName { get; set; }

        /// <summary>
        /// target propertyNames to be deleted. empty or null means deleting all the properties of tags
        /// </summary>
        [SuppressMessage("Microsoft.Performance", "CA1819:PropertiesShouldNotReturnArrays", Justification = "Backward comptability")]
        [DataMember(Name = "dpn")]
        public string[] PropertyNames { get; set; }
    }
}
