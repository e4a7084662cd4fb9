/*
 * Declares the Windows calls and structures needed to register for raw input, paint a window's
 * client area into a memory bitmap, and read the cursor position and foreground window. Every
 * device context, bitmap and DC created here belongs to the caller, who must release it with the
 * matching call.
 */
using System;
using System.Runtime.InteropServices;

namespace JaldeMex.Common.Util
{
    /// <summary>
    /// The user32 and gdi32 calls of this library: raw input, window capture, cursor and foreground window.
    /// </summary>
    internal static class NativeMethods
    {
        /// <summary>
        /// These are the Windows message ids WM_INPUT, which delivers raw input after
        /// RegisterRawInputDevices, and WM_PRINTCLIENT, which asks a window to paint its client
        /// area into the device context passed as wparam.
        /// </summary>
        public const int WmInput = 0x00FF;
        public const int WmPrintClient = 0x0318;

        /// <summary>
        /// These flags can be combined. INPUTSINK keeps input arriving when the window is not in
        /// the foreground and needs a non-zero hwndTarget; REMOVE needs hwndTarget zero.
        /// </summary>
        [Flags]
        public enum RawInputDeviceFlags
        {
            RIDEV_REMOVE = 0x00000001,
            RIDEV_INPUTSINK = 0x00000100
        }

        /// <summary>
        /// The field order and sizes must match RAWINPUTDEVICE. Declaring hwndTarget as IntPtr
        /// keeps the layout right on both 32-bit and 64-bit.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct RawInputDevice
        {
            public ushort usagePage;
            public ushort usage;
            public RawInputDeviceFlags flags;
            public IntPtr hwndTarget;
        }

        [StructLayout(LayoutKind.Sequential)]
        public struct RECT
        {
            public int Left;
            public int Top;
            public int Right;
            public int Bottom;
        }

        [StructLayout(LayoutKind.Sequential)]
        public struct Win32Point
        {
            public int X;
            public int Y;
        }

        /// <summary>
        /// size is the byte size of one RawInputDevice, as Marshal.SizeOf reports it. A false
        /// result sets the last Win32 error.
        /// </summary>
        [DllImport("user32.dll", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool RegisterRawInputDevices(RawInputDevice[] devices, int numberDevices, int size);

        [DllImport("user32.dll")]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool GetClientRect(IntPtr hwnd, out RECT rect);

        /// <summary>
        /// Each GetDC must be paired with ReleaseDC on the same window.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern IntPtr GetDC(IntPtr hwnd);

        [DllImport("user32.dll")]
        public static extern int ReleaseDC(IntPtr hwnd, IntPtr hdc);

        [DllImport("user32.dll")]
        public static extern IntPtr SendMessage(IntPtr hwnd, int msg, IntPtr wparam, IntPtr lparam);

        [DllImport("user32.dll")]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool GetCursorPos(ref Win32Point point);

        [DllImport("user32.dll")]
        public static extern IntPtr GetForegroundWindow();

        /// <summary>
        /// For a capture, create a compatible DC and bitmap and select the bitmap in, keeping the
        /// object returned. After drawing, select that object back, then call DeleteObject and
        /// DeleteDC.
        /// </summary>
        [DllImport("gdi32.dll")]
        public static extern IntPtr CreateCompatibleDC(IntPtr hdc);

        [DllImport("gdi32.dll")]
        public static extern IntPtr CreateCompatibleBitmap(IntPtr hdc, int width, int height);

        [DllImport("gdi32.dll")]
        public static extern IntPtr SelectObject(IntPtr hdc, IntPtr obj);

        [DllImport("gdi32.dll")]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool DeleteObject(IntPtr obj);

        [DllImport("gdi32.dll")]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool DeleteDC(IntPtr hdc);
    }
}
