namespace ElleLix.Visualization
{
    /// <summary>
    /// The kind of a symbol wizard option node: a plain option, a choice of a choice group, or the
    /// choice group itself. The value is stored as a byte in the binary formats.
    /// </summary>
    public enum NodeType
    {
        Option,
        Choice,
        ChoiceGroup
    }
}
