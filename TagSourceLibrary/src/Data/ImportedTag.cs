using System;

namespace TagSourceLibrary.Data
{
    /// <summary>
    /// Represents an imported tag.
    /// </summary>
    public class ImportedTag
    {
        /// <summary>
        /// The studio-side values recorded when the tag was imported. They are compared against the
        /// live provider tag.
        /// </summary>
        public string StudioName { get; set; }
        public TagType StudioType { get; set; }
        public String UniqueName { get; set; }
        public int StudioSize { get; set; }
        public string StudioStructureName { get; set; }
        /// <summary>
        /// Null marks a tag whose provider details are unknown. TagsDatabaseSync reports such a tag
        /// as deleted.
        /// </summary>
        public Tag TagDetails { get; set; }
        /// <summary>
        /// Used only as the source label on differences built from this tag.
        /// </summary>
        public string ProviderSourceName { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="ImportedTag"/> class.
        /// </summary>
        /// <param name="providerSourceName">Name of the provider source.</param>
        /// <param name="studioName">Name of the studio.</param>
        /// <param name="uniqueName">Name of the unique.</param>
        /// <param name="studioType">Type of the studio.</param>
        /// <param name="studioSize">Size of the studio.</param>
        /// <param name="studioStructureName">Name of the studio structure.</param>
        /// <param name="tagDetails">The tag details.</param>
        public ImportedTag(string providerSourceName, string studioName, String uniqueName, TagType studioType, int studioSize, string studioStructureName, Tag tagDetails)
        {
            ProviderSourceName = providerSourceName;
            StudioName = studioName;
            UniqueName = uniqueName;
            StudioType = studioType;
            TagDetails = tagDetails;
            StudioSize = studioSize;
            StudioStructureName = studioStructureName;
        }
        
    }
}
