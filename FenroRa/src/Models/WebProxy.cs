/*
 * Wraps the entry points of the native WebProxy.dll as static methods and turns integer results
 * into booleans where they act as flags. Callers set the connection type and call Init. They may
 * send session info when the native side asks for it, pass each request as a pointer to JSON bytes
 * and release each returned buffer with Free. End shuts the native side down.
 */
using System;
using System.Runtime.InteropServices;
using System.Web;

namespace FenroRa.Models
{
    /// <summary>
    /// Passed to native code as its integer value, so InProc is 0 and Socket is 1.
    /// </summary>
    public enum ConnectionType
    {
        InProc = 0,
        Socket
    }

    public class WebProxy
    {
        [DllImport("WebProxy.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern int CoreRT_Init();

        [DllImport("WebProxy.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern void CoreRT_End();

        /// <summary>
        /// Strings marked LPStr are marshaled as null-terminated ANSI strings for the duration of
        /// the call.
        /// </summary>
        [DllImport("WebProxy.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern void CoreRT_SetConnectionType(int connection_type, [MarshalAs(UnmanagedType.LPStr)] string parameters);

        [DllImport("WebProxy.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern int CoreRT_RequireSetSessionInfo(IntPtr json_input);

        [DllImport("WebProxy.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern int CoreRT_SetSessionInfo(
            [MarshalAs(UnmanagedType.LPStr)] string session_id,
            [MarshalAs(UnmanagedType.LPStr)] string remote_host,
            [MarshalAs(UnmanagedType.LPStr)] string remote_addr,
            [MarshalAs(UnmanagedType.LPStr)] string server_protocol,
            int server_port,
            int https,
            [MarshalAs(UnmanagedType.LPStr)] string browser
        );

        /// <summary>
        /// The native side writes a pointer to its result into json_output, and that memory is
        /// handed back through CoreRT_Free.
        /// </summary>
        [DllImport("WebProxy.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern void CoreRT_Request([MarshalAs(UnmanagedType.LPStr)] string session_id, IntPtr json_input, ref IntPtr json_output);

        [DllImport("WebProxy.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern void CoreRT_Free(IntPtr allocated_memory);

        // -----------------------------------------------------------

        public static bool Init()
        {
            // Any non-zero native result counts as success.
            return CoreRT_Init() != 0;
        }

        public static void End()
        {
            CoreRT_End();
        }

        public static void SetConnectionType(ConnectionType connection_type, string parameters)
        {
            CoreRT_SetConnectionType((int)connection_type, parameters);
        }

        public static bool RequireSetSessionInfo(IntPtr json_input)
        {
            // Non-zero means session info must be set before this request is sent.
            int res = CoreRT_RequireSetSessionInfo(json_input);
            return (res != 0);
        }

        public static int SetSessionInfo(
            string session_id,
            string remote_host,
            string remote_addr,
            string server_protocol,
            int server_port,
            int https,
            string browser)
        {
            return CoreRT_SetSessionInfo(session_id, remote_host, remote_addr, server_protocol, server_port, https, browser);
        }

        public static void Request(string session_id, IntPtr json_input, ref IntPtr json_output)
        {
            CoreRT_Request(session_id, json_input, ref json_output);
        }

        public static void Free(ref IntPtr allocated_memory)
        {
            // Only the pointer value is passed, and the caller's variable is not reset to zero.
            CoreRT_Free(allocated_memory);
        }
    }
}
