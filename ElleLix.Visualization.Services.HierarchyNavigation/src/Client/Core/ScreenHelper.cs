using System.Windows;

namespace ElleLix.Visualization.Client.Core.Utility
{
    public static class ScreenHelper
    {
        /// <summary>
        /// The desktop position, in device-independent units, of the point (x, y) of
        /// <paramref name="window"/>'s content.
        /// </summary>
        public static Point ToDesktopPosition(Window window, double x, double y)
        {
            Point screen = window.PointToScreen(new Point(x, y));
            return PresentationSource.FromVisual(window).CompositionTarget.TransformFromDevice.Transform(screen);
        }
    }
}
