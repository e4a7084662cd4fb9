namespace ElleLix.Visualization.TextFormatter
{
    using System.Collections.Generic;

    /// <summary>
    /// The format styles of an application, by their ID.
    /// </summary>
    public class FormatStyleCollection
    {
        public Dictionary<ushort, FormatStyleInfo> FormatStyleInfoCollection { get; } = new Dictionary<ushort, FormatStyleInfo>();
    }
}
