/*
 * Two internal enums: column positions starting with TagName at zero, and the parts that describe
 * one difference.
 */
using System;
using TagSourceLibrary.Data;

namespace TagSourceLibrary.Comparison
{
    internal enum Column
    {
        TagName = 0,
        TargetSuggestionNames,
        Delete
    };

    internal enum DiffPart
    {
        Type,
        TagName,
        OldValue,
        NewValue
    };
}
