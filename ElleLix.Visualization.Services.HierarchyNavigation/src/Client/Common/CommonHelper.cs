using System.Windows;

namespace ElleLix.Visualization.Client.Common
{
    public static class CommonHelper
    {
        /// <summary>
        /// The window that holds <paramref name="element"/>, or null.
        /// </summary>
        public static Window GetWindow(DependencyObject element)
        {
            return Window.GetWindow(element);
        }
    }
}
