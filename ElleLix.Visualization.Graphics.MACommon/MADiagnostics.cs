using ElleLix.Diagnostics;

namespace ElleLix.Visualization.Graphics.MACommon
{
    /// <summary>
    /// The diagnostics of the mobile-access runtime, written to the product's log.
    /// </summary>
    public static class MADiagnostics
    {
        public static void LogError(string message) => Logger.LogError(message);

        public static void LogWarning(string message) => Logger.LogWarning(message);

        public static void LogInfo(string message) => Logger.LogInfo(message);

        public static void LogTrace(string message) => Logger.LogTrace(message);
    }
}
