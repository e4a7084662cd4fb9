namespace ElleLix.Visualization.TextFormatter
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// The format styles of an application, by their ID.
    /// </summary>
    public class FormatStyleCollection
    {
        public Dictionary<ushort, FormatStyleInfo> FormatStyleInfoCollection { get; } = new Dictionary<ushort, FormatStyleInfo>();

        /// <summary>
        /// The format style of the ID; for an unknown ID the first style, or null when
        /// firstWhenMissing is false.
        /// </summary>
        public FormatStyleInfo GetformatStyleById(ushort id, bool firstWhenMissing)
        {
            FormatStyleInfo style;
            if (FormatStyleInfoCollection.TryGetValue(id, out style))
                return style;
            if (firstWhenMissing)
            {
                foreach (FormatStyleInfo first in FormatStyleInfoCollection.Values)
                    return first;
            }
            return null;
        }

        /// <summary>
        /// The format style of the name (case does not matter), or null.
        /// </summary>
        public FormatStyleInfo GetformatStyleByName(string name)
        {
            foreach (FormatStyleInfo style in FormatStyleInfoCollection.Values)
            {
                if (string.Equals(style.FormatName, name, StringComparison.OrdinalIgnoreCase))
                    return style;
            }
            return null;
        }
    }
}
