namespace ElleLix.Visualization.GraphicLibrary
{
    using System;
    using ElleLix.Diagnostics;

    /// <summary>
    /// Logging shortcuts of the graphic library.
    /// </summary>
    internal static class aaVisLogger
    {
        /// <summary>
        /// Logs that an object reached its finalizer without being disposed.
        /// </summary>
        internal static void LogDisposeError(Type type)
        {
            Logger.LogDisposeError(type);
        }
    }
}
