// Stand-in for StudioToolkitWrapper.TagInfo (the missing C++/CLI wrapper): one tag's value as read from the runtime.
using System;

namespace StudioToolkitWrapper
{
    public class TagInfo
    {
        public string TagName { get; set; }
        /// <summary>The value as the runtime gives it (text).</summary>
        public object TagValue { get; set; }
        /// <summary>OPC-style quality: 192 (0xC0) is good.</summary>
        public uint Quality { get; set; }
        public DateTime Timestamp { get; set; }
        /// <summary>The object that subscribed the tag.</summary>
        public object TagData { get; set; }
    }
}
