#region using statement

using System;
using System.IO;
using System.Runtime.InteropServices;

#endregion

namespace RemoteAPIWrapper
{
    /// <summary>
    /// Loads a native library at run time and resolves its exports one by one, so a missing library
    /// or export is a result the caller checks rather than an exception. Windows loads through
    /// kernel32; other systems through libdl, where "dir\Name.dll" is looked for as given and then
    /// as "dir/libName.so", the name Mono itself probes for a DllImport of Name.dll.
    /// </summary>
    public static class DynamicNativeDll
    {
        private const int RTLD_NOW = 2;

        private static readonly bool IsWindows = Environment.OSVersion.Platform == PlatformID.Win32NT;

        [DllImport("kernel32.dll", EntryPoint = "LoadLibraryW", CharSet = CharSet.Unicode, SetLastError = true)]
        private static extern NativeDllHandler WinLoadLibrary(string fileName);

        [DllImport("kernel32.dll", EntryPoint = "GetProcAddress", CharSet = CharSet.Ansi)]
        private static extern IntPtr WinGetProcAddress(NativeDllHandler module, string procName);

        [DllImport("kernel32.dll", EntryPoint = "FreeLibrary")]
        private static extern bool WinFreeLibrary(IntPtr module);

        [DllImport("libdl.so.2", EntryPoint = "dlopen")]
        private static extern NativeDllHandler DlOpen(string fileName, int flags);

        [DllImport("libdl.so.2", EntryPoint = "dlsym")]
        private static extern IntPtr DlSym(NativeDllHandler module, string symbol);

        [DllImport("libdl.so.2", EntryPoint = "dlclose")]
        private static extern int DlClose(IntPtr module);

        /// <summary>
        /// Never throws for a missing library: the returned handle is then invalid.
        /// </summary>
        public static NativeDllHandler LoadLibrary(string fileName)
        {
            if (IsWindows)
                return WinLoadLibrary(fileName);

            string path = fileName.Replace('\\', '/');
            NativeDllHandler handler = DlOpen(path, RTLD_NOW);
            if (handler.IsInvalid && path.EndsWith(".dll", StringComparison.OrdinalIgnoreCase))
            {
                handler.Dispose();
                string name = "lib" + Path.GetFileNameWithoutExtension(path) + ".so";
                string dir = Path.GetDirectoryName(path);
                handler = DlOpen(string.IsNullOrEmpty(dir) ? name : Path.Combine(dir, name), RTLD_NOW);
            }
            return handler;
        }

        /// <summary>
        /// False when the handle is null, invalid or released, or the export is not found.
        /// </summary>
        public static bool GetMethod<TDelegate>(string methodName, NativeDllHandler handler, out TDelegate method)
            where TDelegate : class
        {
            method = null;
            if (handler == null || handler.IsInvalid || handler.IsClosed)
                return false;

            IntPtr address = IsWindows ? WinGetProcAddress(handler, methodName) : DlSym(handler, methodName);
            if (address == IntPtr.Zero)
                return false;

            method = Marshal.GetDelegateForFunctionPointer(address, typeof(TDelegate)) as TDelegate;
            return method != null;
        }

        internal static bool FreeLibrary(IntPtr module)
        {
            return IsWindows ? WinFreeLibrary(module) : DlClose(module) == 0;
        }
    }
}
