// Stand-in for System.Windows.Window of WPF's PresentationFramework (Mono has none): a window that is never shown;
// GetWindow finds the window whose content an element is (there is no deeper element tree).
using System.Collections.Generic;
using System.Windows.Controls;

namespace System.Windows
{
    public class Window : ContentControl
    {
        private static readonly List<WeakReference<Window>> Windows = new List<WeakReference<Window>>();

        public Window()
        {
            lock (Windows)
            {
                Windows.Add(new WeakReference<Window>(this));
            }
        }

        public static Window GetWindow(DependencyObject dependencyObject)
        {
            lock (Windows)
            {
                foreach (WeakReference<Window> reference in Windows)
                {
                    Window window;
                    if (reference.TryGetTarget(out window) && window.Content == dependencyObject)
                    {
                        return window;
                    }
                }

                return null;
            }
        }
    }
}
