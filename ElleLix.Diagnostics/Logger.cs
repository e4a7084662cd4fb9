using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace ElleLix.Diagnostics
{
    /// <summary>
    /// The product's logger. Every entry goes through <see cref="Trace"/> with its level and category;
    /// custom categories are registered by name and logged under that name.
    /// </summary>
    public static class Logger
    {
        private static readonly List<string> customFlags = new List<string>();

        /// <summary>Custom category of the data connections.</summary>
        public static readonly int ConnectionCategory = LogRegisterCustomFlag("Connection");

        /// <summary>Registers a custom category by name and returns its flag; a name registered before keeps its flag.</summary>
        public static int LogRegisterCustomFlag(string name)
        {
            lock (customFlags)
            {
                int flag = customFlags.IndexOf(name);
                if (flag < 0)
                {
                    customFlags.Add(name);
                    flag = customFlags.Count - 1;
                }
                return flag;
            }
        }

        public static void LogError(string message) => Write("Error", null, message);
        public static void LogError(Func<string> message) => Write("Error", null, message());
        public static void LogError(Func<string> message, Exception exception) => Write("Error", null, message() + " " + exception);

        public static void LogWarning(string message) => Write("Warning", null, message);
        public static void LogWarning(Func<string> message) => Write("Warning", null, message());
        public static void LogWarning(Func<string> message, Exception exception) => Write("Warning", null, message() + " " + exception);

        public static void LogInfo(string message) => Write("Info", null, message);
        public static void LogInfo(Func<string> message) => Write("Info", null, message());

        public static void LogTrace(string message) => Write("Trace", null, message);
        public static void LogTrace(Func<string> message) => Write("Trace", null, message());
        public static void LogTrace(Func<string> message, Exception exception) => Write("Trace", null, message() + " " + exception);

        public static void LogEntry(Func<string> message) => Write("Entry", null, message());
        public static void LogExit(Func<string> message) => Write("Exit", null, message());

        /// <summary>Logs that an object of the named type was disposed.</summary>
        public static void LogDispose(string typeName) => Write("Dispose", null, typeName + " disposed.");

        /// <summary>Logs that an object of the type reached its finalizer without having been disposed.</summary>
        public static void LogDisposeError(Type type) => Write("Error", "Dispose", type.FullName + " was not disposed.");

        public static void LogCustom(int flag, string message) => Write("Custom", FlagName(flag), message);
        public static void LogCustom(int flag, Func<string> message) => Write("Custom", FlagName(flag), message());
        public static void LogCustom(string flag, Func<string> message) => LogCustom(LogRegisterCustomFlag(flag), message);
        public static void LogCustom(Enum flag, Func<string> message) => LogCustom(flag.ToString(), message);

        private static string FlagName(int flag)
        {
            lock (customFlags)
            {
                return flag >= 0 && flag < customFlags.Count ? customFlags[flag] : flag.ToString();
            }
        }

        private static void Write(string level, string category, string message)
        {
            Trace.WriteLine(message, category == null ? level : level + "/" + category);
        }
    }
}
