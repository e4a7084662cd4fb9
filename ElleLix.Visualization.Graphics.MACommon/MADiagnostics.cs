namespace ElleLix.Visualization.Graphics.MACommon
{
    using ElleLix.Diagnostics;

    /// <summary>
    /// The log of the mobile-access libraries, written through the shared Logger.
    /// </summary>
    public static class MADiagnostics
    {
        public static void LogTrace(string message)
        {
            Logger.LogTrace(message);
        }
    }
}
