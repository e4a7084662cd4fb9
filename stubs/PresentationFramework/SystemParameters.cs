// Stand-in for System.Windows.SystemParameters of WPF's PresentationFramework (Mono has none): the primary screen's size.
namespace System.Windows
{
    using System.Drawing;
    using System.Windows.Forms;

    public static class SystemParameters
    {
        /// <summary>
        /// Width of the primary screen in device-independent units (1/96 inch).
        /// </summary>
        public static double PrimaryScreenWidth
        {
            get { return ToDeviceIndependent(Screen.PrimaryScreen.Bounds.Width, true); }
        }

        /// <summary>
        /// Height of the primary screen in device-independent units (1/96 inch).
        /// </summary>
        public static double PrimaryScreenHeight
        {
            get { return ToDeviceIndependent(Screen.PrimaryScreen.Bounds.Height, false); }
        }

        private static double ToDeviceIndependent(int pixels, bool horizontal)
        {
            using (Graphics graphics = Graphics.FromHwnd(IntPtr.Zero))
            {
                float dpi = horizontal ? graphics.DpiX : graphics.DpiY;
                return pixels * 96.0 / dpi;
            }
        }
    }
}
