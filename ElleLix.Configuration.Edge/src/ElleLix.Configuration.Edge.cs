/*
 * Declares a callback type that unmanaged code can call with an event code, a progress value and
 * status text.
 */
namespace ElleLix.Configuration.Edge
{
    /// <summary>
    /// StdCall and LPWStr marshaling make the status arrive from native callers as a
    /// null-terminated UTF-16 string.
    /// </summary>
    [System.Runtime.InteropServices.UnmanagedFunctionPointerAttribute(System.Runtime.InteropServices.CallingConvention.StdCall)]
    public delegate void ProgressCallback(int iEvent, int iProgress, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPWStr)] string status);
}
