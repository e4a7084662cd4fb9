namespace ElleLix.Visualization.GraphicLibrary
{
    using System;
    using System.Runtime.InteropServices;
    using System.Windows.Forms;

    /// <summary>
    /// Window functions of the library.
    /// </summary>
    public static class Win32
    {
        internal const int WS_EX_TRANSPARENT = 0x20;

        /// <summary>
        /// The window messages the editor's controls look at or send.
        /// </summary>
        public enum Msgs
        {
            WM_KEYDOWN = 0x0100,
            WM_KEYUP = 0x0101
        }

        /// <summary>
        /// The window data GetWindowLong and SetWindowLong read and write.
        /// </summary>
        public enum GetWindowLongIndex
        {
            GWL_EXSTYLE = -20,
            GWL_STYLE = -16
        }

        /// <summary>
        /// Window style bits.
        /// </summary>
        public enum WindowStyleConstants
        {
            ES_NUMBER = 0x2000
        }

        [DllImport("user32.dll")]
        public static extern int GetWindowLong(int hWnd, int nIndex);

        [DllImport("user32.dll")]
        public static extern int SetWindowLong(int hWnd, int nIndex, int dwNewLong);

        /// <summary>
        /// The text of a control's window.
        /// </summary>
        internal static string GetControlText(Control control)
        {
            return control != null ? control.Text : string.Empty;
        }

        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        internal static extern IntPtr SendMessage(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam);

        [DllImport("user32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        internal static extern IntPtr FindWindow(string lpClassName, string lpWindowName);

        [DllImport("user32.dll")]
        [return: MarshalAs(UnmanagedType.Bool)]
        internal static extern bool SetWindowPos(IntPtr hWnd, IntPtr hWndInsertAfter, int x, int y, int cx, int cy, uint uFlags);
    }
}
