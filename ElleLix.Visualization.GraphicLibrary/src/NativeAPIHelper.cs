/*
 * Switches a control's drawing off and on by sending it the Win32 WM_SETREDRAW message.
 * BeginUpdate stops repainting, and EndUpdate restores it and invalidates the control so that the
 * skipped paint happens.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace ElleLix.Visualization.GraphicLibrary
{
    static class NativeAPIHelper
    {
        private const int WM_SETREDRAW = 0xB;

        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        private static extern IntPtr SendMessage(HandleRef hWnd, int msg, int wParam, int lParam);

        public static void BeginUpdate(Control c)
        {
            SendMessage(new HandleRef(c, c.Handle), WM_SETREDRAW, 0, 0);
        }

        public static void EndUpdate(Control c)
        {
            // A nonzero wParam turns redrawing back on.
            SendMessage(new HandleRef(c, c.Handle), WM_SETREDRAW, -1, 0);
            c.Invalidate();
        }
    }
}
