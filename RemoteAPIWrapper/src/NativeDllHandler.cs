#region using statement

using System;
using System.Runtime.InteropServices;

#endregion

namespace RemoteAPIWrapper
{
    /// <summary>
    /// Handle of a native library loaded by DynamicNativeDll.LoadLibrary. A handle of 0 means the
    /// library was not found; releasing the handle unloads the library.
    /// </summary>
    public class NativeDllHandler : SafeHandle
    {
        public NativeDllHandler()
            : base(IntPtr.Zero, true)
        {
        }

        public override bool IsInvalid
        {
            get { return handle == IntPtr.Zero; }
        }

        protected override bool ReleaseHandle()
        {
            return DynamicNativeDll.FreeLibrary(handle);
        }
    }
}
