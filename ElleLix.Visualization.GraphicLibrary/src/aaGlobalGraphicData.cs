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

        /// <summary>
        /// The named styles elements use when their graphic's host has none.
        /// </summary>
        public static GraphicLibraryInternal.aaGlobalNamedStyleCollectionInfo NamedStyleCollectionInfo { get; set; } = new GraphicLibraryInternal.aaGlobalNamedStyleCollectionInfo();

        public static aaLocalizedTimeInputStrings TimeInputStrings { get; set; } = new aaLocalizedTimeInputStrings();

        /// <summary>
        /// The popup window manager, as test automation reaches it.
        /// </summary>
        public static aaGraphicWindowManager TestFrameworkGraphicWindowManager { get; private set; }

        internal static void AddGRaphicWindowManagerToTestFramework(aaGraphicWindowManager graphicWindowManager)
        {
            TestFrameworkGraphicWindowManager = graphicWindowManager;
        }
    }
}
