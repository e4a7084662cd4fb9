using System.Windows;

namespace ElleLix.Visualization.Client.Common
{
    /// <summary>
    /// A window of the view application's layout; its slide-in panes live in its slide-in host window.
    /// </summary>
    public class AcfWindow : Window
    {
        /// <summary>Gets or sets the window that hosts this window's slide-in panes; null when it has none.</summary>
        public SlideInHostWindow SlideInHostWindow { get; set; }
    }
}
