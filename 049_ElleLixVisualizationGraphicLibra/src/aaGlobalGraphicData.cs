namespace ElleLix.Visualization.GraphicLibrary
{
    using ElleLix.Visualization.TextFormatter;

    /// <summary>
    /// Data shared by all graphics of the running process.
    /// </summary>
    public static class aaGlobalGraphicData
    {
        /// <summary>
        /// The subscription manager of graphics that have none of their own.
        /// </summary>
        public static aaDataSubscriptionManager m_subscriptionManager;

        public static FormatStyleCollection FormatStyleCollection { get; set; } = new FormatStyleCollection();

        public static aaLocalizedTimeInputStrings TimeInputStrings { get; set; } = new aaLocalizedTimeInputStrings();
    }
}
