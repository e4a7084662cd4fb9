namespace ElleLix.Visualization.GraphicLibrary
{
    using System.Collections.Generic;

    /// <summary>
    /// The status lines of the expressions of an element: where each expression is configured,
    /// its text and the quality of its value.
    /// </summary>
    public class aaExpressionStatus
    {
        public List<string> Lines { get; } = new List<string>();
    }
}
