/*
 * Tag data types with explicit values, with Unsupported as five.
 */
using System;

namespace TagSourceLibrary.Data
{
    public enum TagType
    {
        Boolean = 0,
        Integer = 1,
        Real = 2,
        String = 3,
        Structure = 4,
        Unsupported = 5
    }
}
