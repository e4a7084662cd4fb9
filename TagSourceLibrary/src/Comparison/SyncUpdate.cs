using System;
using TagSourceLibrary.Data;

namespace TagSourceLibrary.Comparison
{
    /// <summary>
    /// The change the user accepted for one imported tag; only the Updated value that matches the
    /// SyncType is read.
    /// </summary>
    public class SyncUpdate
    {
        public string Source { get; set; }
        public string StudioTagName { get; set; }
        public DifferenceType SyncType { get; set; }
        public int UpdatedSize { get; set; }
        public TagType UpdatedType { get; set; }
        public string UpdatedStructureName { get; set; }
    }
}
