/*
 * Kinds of difference between tags, with None as the last member.
 */
using System;

namespace TagSourceLibrary.Data
{
    public enum DifferenceType
    {
        Delete,
        Size,
        Type,
        CommUrl,
        Structure,
        Rename,
        None
    }
}
