// Stand-in helper: the wrapper stand-in's way to the runtime, through the connections of the StudioToolkit stand-in.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;

namespace StudioToolkitWrapper
{
    internal static class Channel
    {
        [DllImport("StudioToolkit.dll", EntryPoint = "StudioConnection_Request", CharSet = CharSet.Ansi)]
        static extern string Request(IntPtr conn, string line);

        [DllImport("StudioToolkit.dll", EntryPoint = "StudioConnection_GetLastError")]
        static extern void GetLastError(IntPtr conn, out uint error, out int errorType);

        /// <summary>The connection last made current on the calling thread (IntPtr.Zero for none).</summary>
        [DllImport("StudioToolkit.dll", EntryPoint = "StudioConnection_GetCurrent")]
        public static extern IntPtr Current();

        [DllImport("StudioToolkit.dll", EntryPoint = "ALRegisterWatcherQueue", CharSet = CharSet.Unicode)]
        public static extern int RegisterWatcherQueue(string name, uint timeout, uint queueSize);

        public static bool IsAlive(IntPtr conn)
        {
            if (conn == IntPtr.Zero) return false;
            uint error;
            int type;
            GetLastError(conn, out error, out type);
            return error == 0;
        }

        /// <summary>
        /// Sends one request on the connection (IntPtr.Zero: the current one) and returns its records, or null
        /// when the runtime refused it (Refused is then set) or there is no link.
        /// </summary>
        public static List<string[]> Call(IntPtr conn, string command, params object[] args)
        {
            Refused = null;
            string answer = Request(conn, Wire.Join(new object[] { command }.Concat(args).ToArray()));
            if (answer == null) return null;
            string[] lines = answer.Split('\n');
            string[] status = Wire.Split(lines[0]);
            if (status[0] != "OK")
            {
                Refused = status.Length > 3 ? status[3] : answer;
                return null;
            }
            return lines.Skip(1).Select(Wire.Split).ToList();
        }

        /// <summary>The runtime's reason for refusing the last Call on this thread, or null.</summary>
        [ThreadStatic]
        public static string Refused;
    }
}
