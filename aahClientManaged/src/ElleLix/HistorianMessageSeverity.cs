namespace ElleLix
{

    /// <summary>
    /// Available message severities.
    /// </summary>
    public enum HistorianMessageSeverity
    {
        Info = 3,

        Warning = 2,

        Debug = 4,

        /// <summary>
        /// Error has the lowest value; no member is zero.
        /// </summary>
        Error = 1,
    }
}
