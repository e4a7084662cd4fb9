using System;

namespace ElleLix
{
    /// <summary>
    /// Constants shared by the historian client classes.
    /// </summary>
    public static class HistorianConstants
    {
        /// <summary>
        /// The oldest time a value may carry; times at or before it are rejected as invalid.
        /// </summary>
        public static readonly DateTime ReasonableOldTime = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
    }
}
