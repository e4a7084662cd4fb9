namespace ElleLix.Visualization.SWDefinitionMgr
{
    /// <summary>
    /// Resolves a name of an expression ("Option" or "Group.Choice") to its value: true, false, or null
    /// when the name is unknown.
    /// </summary>
    /// <param name="reference">The name the expression refers to.</param>
    /// <returns>The value of the named option or choice.</returns>
    public delegate bool? ReferenceResolver(string reference);
}
