/*
 * Node kinds as bit flags, so a filter can combine several with OR.
 */
using System;

namespace TagSourceLibrary.Data
{
    [Flags]
    public enum NodeType
    {
        Folder = 1,
        TagArray = 2,
        Structure = 4,
        Tag = 8
    }
}
