/*
 * Captures the client area of a window as a WPF BitmapSource by asking the window to paint itself
 * into an off-screen GDI bitmap. Native handles are created inside the try and freed in the
 * finally, after the return value has been built.
 */
using System;
using System.Drawing;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Media.Imaging;

namespace JaldeMex.Common.Util
{
    public static class BitmapHelper
    {
        /// <summary>
        /// Gets the bitmap of image of the specified window handle.
        /// </summary>
        /// <param name="hwnd">The window handle.</param>
        /// <returns>BitmapSource.</returns>
        public static BitmapSource BitmapFromHwnd(IntPtr hwnd)
        {
            IntPtr deviceContext = IntPtr.Zero;
            IntPtr memoryDeviceContext = IntPtr.Zero;
            IntPtr targetBitmap = IntPtr.Zero;
            IntPtr hOldBitmap = IntPtr.Zero;
            IntPtr hBitmap = IntPtr.Zero;

            try
            {
                // The bitmap gets the client size: a rectangle from (0,0) to (300,200) gives a 300
                // by 200 bitmap.
                NativeMethods.RECT clientRectangle;
                NativeMethods.GetClientRect(hwnd, out clientRectangle);

                // The memory DC and bitmap are made compatible with the screen DC, which is
                // obtained with a zero window handle.
                deviceContext = NativeMethods.GetDC(IntPtr.Zero);
                memoryDeviceContext = NativeMethods.CreateCompatibleDC(deviceContext);
                targetBitmap = NativeMethods.CreateCompatibleBitmap(deviceContext, clientRectangle.Right - clientRectangle.Left, clientRectangle.Bottom - clientRectangle.Top);

                hOldBitmap = NativeMethods.SelectObject(memoryDeviceContext, targetBitmap);
                IntPtr drawingOptions = new IntPtr(0x4 | 0x8 | 0x10);
                // The window draws its client area into the bitmap currently selected into the
                // memory DC.
                NativeMethods.SendMessage(hwnd, NativeMethods.WmPrintClient, memoryDeviceContext, drawingOptions);

                // The previous bitmap is put back so targetBitmap is no longer selected when it is
                // read and later deleted.
                NativeMethods.SelectObject(memoryDeviceContext, hOldBitmap);

                using (Bitmap bitmap = System.Drawing.Image.FromHbitmap(targetBitmap))
                {
                    // A second HBITMAP is made from the GDI+ copy for the WPF conversion; it is
                    // deleted in the finally.
                    hBitmap = bitmap.GetHbitmap();
                    return Imaging.CreateBitmapSourceFromHBitmap(
                              hBitmap,
                              IntPtr.Zero,
                              Int32Rect.Empty,
                              BitmapSizeOptions.FromEmptyOptions());
                }
            }
            finally
            {
                NativeMethods.DeleteObject(hBitmap);
                NativeMethods.DeleteDC(memoryDeviceContext);
                NativeMethods.DeleteObject(targetBitmap);
                NativeMethods.ReleaseDC(IntPtr.Zero, deviceContext);
            }
        }
    }
}
