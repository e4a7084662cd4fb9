/*
 * Two plain holders keep the arguments of a tag write and of a tag creation in public, mutable
 * fields, which their constructors fill without any checks.
 */
using System;

namespace StudioToolkitNet
{
    internal class PendingWrite
    {
        public String value;
        public String user;
        public String station;
        public DateTime timeStamp;
        public uint quality;

        /// <summary>
        /// Each argument is stored as given, so null strings pass through unchanged.
        /// </summary>
        public PendingWrite(String value, String user, String station, DateTime timeStamp, uint quality)
        {
            this.value = value;
            this.user = user;
            this.station = station;
            this.timeStamp = timeStamp;
            this.quality = quality;
        }
    }

    internal class PendingCreate
    {
        public String tagName;
        public int tagSize;
        public String tagType;
        public String tagDesc;
        public bool tagLocal;
        /// <summary>
        /// The StudioTag passed to the constructor, held by reference next to the creation
        /// parameters.
        /// </summary>
        public StudioTag studioTag;

        public PendingCreate(String tagName, int tagSize, String tagType, String tagDesc, bool tagLocal, StudioTag studioTag)
        {
            this.tagName = tagName;
            this.tagSize = tagSize;
            this.tagType = tagType;
            this.tagDesc = tagDesc;
            this.tagLocal = tagLocal;
            this.studioTag = studioTag;
        }
    }


}
