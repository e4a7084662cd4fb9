using System.Collections.Generic;
using System.ComponentModel.Composition;
using ElleLix.Client.ViewApp;
using ElleLix.Visualization.Client.Application;
using ElleLix.Visualization.Client.Application.View;
using ElleLix.Visualization.Services.HierarchyNavigation.View;

namespace ElleLix.Visualization.Services.HierarchyNavigation
{
    /// <summary>
    /// Puts the navigation buttons over each display the application shows in a pane: one
    /// navigation window a pane, for the display the pane shows last.
    /// </summary>
    [Export(typeof(IHierarchyNavigation))]
    public sealed class HierarchyNavigationService : IHierarchyNavigation
    {
        private readonly List<NaturalNavWindow> windows = new List<NaturalNavWindow>();

        /// <summary>
        /// Closes the navigation window of the display the pane showed before, and creates one for
        /// the display, with the application's show content service.
        /// </summary>
        public void OnDisplayShown(Display display, ContentPaneBase pane)
        {
            foreach (NaturalNavWindow window in this.windows)
            {
                if (window.GetPane() == pane)
                {
                    window.TryClose();
                }
            }

            // A closed window (replaced here, or closed with its owner) has let go of its pane.
            this.windows.RemoveAll(window => window.GetPane() == null);
            var showContentService = ViewApplication.Application?.GetService(typeof(IShowContent)) as IShowContent;
            this.windows.Add(new NaturalNavWindow(display, pane, showContentService));
        }
    }
}
