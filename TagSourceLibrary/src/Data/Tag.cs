/*
 * Holds one tag's names, type, size, communication URL and structure name as public fields, and
 * can copy itself field by field.
 */
using System;

namespace TagSourceLibrary.Data
{
    [Serializable]
    public class Tag : ICloneable
    {
        public string SourceName;
        public string BrowseName;
        public string TargetName;
        public TagType Type;
        public int Size;
        public string CommUrl;
        public string StructureName;

        public Tag()
        {
        }

        public Tag(string sourceName, string browseName, string targetName, TagType type, int size, string commUrl, string structureName)
        {
            this.SourceName = sourceName;
            this.BrowseName = browseName;
            this.TargetName = targetName;
            this.Type = type;
            this.Size = size;
            this.CommUrl = commUrl;
            this.StructureName = structureName;
        }

        #region ICloneable Members

        /// <summary>
        /// Returns a new Tag with every field copied; strings are immutable, so later assigning new
        /// values to the copy's fields leaves the original unchanged.
        /// </summary>
        public object Clone()
        {
            Tag tag = new Tag();
            tag.SourceName = this.SourceName;
            tag.BrowseName = this.BrowseName;
            tag.TargetName = this.TargetName;
            tag.Type = this.Type;
            tag.Size = this.Size;
            tag.CommUrl = this.CommUrl;
            tag.StructureName = this.StructureName;
            return tag;
        }

        #endregion
    }
}
