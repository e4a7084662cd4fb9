namespace ElleLix.Visualization.GraphicLibrary
{
    /// <summary>
    /// How a truth-table row compares the expression with its breakpoint.
    /// </summary>
    public enum aaBreakpointOperator
    {
        None,
        Equal,
        LessThan,
        LessThanEqual,
        GreaterThan,
        GreaterThanEqual
    }
}
