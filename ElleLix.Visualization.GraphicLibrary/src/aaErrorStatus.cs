namespace ElleLix.Visualization.GraphicLibrary
{
    using System.Collections.Generic;

    /// <summary>
    /// The error texts collected from the expressions of an element, one line each.
    /// </summary>
    public class aaErrorStatus
    {
        public List<string> Messages { get; } = new List<string>();
    }
}
