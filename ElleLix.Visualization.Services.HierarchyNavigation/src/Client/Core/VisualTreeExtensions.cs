using System.Windows;
using System.Windows.Media;

namespace ElleLix.Visualization.Client.Core.Utility
{
    public static class VisualTreeExtensions
    {
        /// <summary>
        /// The first visual descendant of <paramref name="parent"/> of type T (depth first), or null.
        /// </summary>
        public static T FindVisualChild<T>(this DependencyObject parent)
            where T : DependencyObject
        {
            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(parent); i++)
            {
                DependencyObject child = VisualTreeHelper.GetChild(parent, i);
                T found = child as T ?? child.FindVisualChild<T>();
                if (found != null)
                {
                    return found;
                }
            }

            return null;
        }
    }
}
