namespace ElleLix.Historian.NetworkDiagnostics
{
    using System.Runtime.InteropServices;

    /// <summary>
    /// Native methods that are safe to call.
    /// </summary>
    internal static class SafeNativeMethods
    {
        /// <summary>
        /// Retrieves the connected state of the local system (WinINet).
        /// </summary>
        /// <param name="flags">The connection description flags.</param>
        /// <param name="reserved">Reserved; must be 0.</param>
        /// <returns>True if there is an active connection.</returns>
        [DllImport("wininet.dll", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.Bool)]
        internal static extern bool InternetGetConnectedState(out uint flags, uint reserved);
    }
}
