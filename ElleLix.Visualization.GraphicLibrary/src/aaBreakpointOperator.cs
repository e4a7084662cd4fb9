namespace ElleLix.Visualization.GraphicLibrary
{
    /// <summary>
    /// How a truth-table row compares the expression with its breakpoint. The editor's truth table
    /// shows an operator by its value ("", "&lt;", "&lt;=", "=", "&gt;=", "&gt;"), so the order counts.
    /// </summary>
    public enum aaBreakpointOperator
    {
        None,
        LessThan,
        LessThanEqual,
        Equal,
        GreaterThanEqual,
        GreaterThan
    }
}
