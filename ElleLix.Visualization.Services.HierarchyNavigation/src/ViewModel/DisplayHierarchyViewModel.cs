using System;
using System.Collections.ObjectModel;
using System.Windows.Controls;
using ElleLix.Visualization.Client.Application;
using ElleLix.Visualization.Client.Application.View;
using ElleLix.Visualization.Client.Common;

namespace ElleLix.Visualization.Services.HierarchyNavigation.ViewModel
{
    /// <summary>
    /// The state of a display's navigation buttons: on which sides of its layout window a slide-in
    /// pane has its tab, which the buttons must stay clear of.
    /// </summary>
    public sealed class DisplayHierarchyViewModel : IDisposable
    {
        private ContentPaneBase pane;

        internal DisplayHierarchyViewModel(Display display, ContentPaneBase pane, IShowContent showContentService)
        {
            this.Display = display;
            this.pane = pane;
            this.RefreshNavigationButtons();
        }

        public Display Display { get; }

        public bool HasLeftSlideIn { get; private set; }

        public bool HasRightSlideIn { get; private set; }

        public bool HasTopSlideIn { get; private set; }

        public bool HasBottomSlideIn { get; private set; }

        /// <summary>
        /// Reads the slide-in sides again from the layout window that holds the pane; a pane
        /// outside a layout window, or a disposed view model, has none.
        /// </summary>
        public void RefreshNavigationButtons()
        {
            var window = this.pane == null ? null : CommonHelper.GetWindow(this.pane) as AcfWindow;
            Collection<Dock> sides = window?.SlideInHostWindow?.SlideInSides;
            this.HasLeftSlideIn = sides?.Contains(Dock.Left) == true;
            this.HasRightSlideIn = sides?.Contains(Dock.Right) == true;
            this.HasTopSlideIn = sides?.Contains(Dock.Top) == true;
            this.HasBottomSlideIn = sides?.Contains(Dock.Bottom) == true;
        }

        /// <summary>
        /// Lets go of the pane.
        /// </summary>
        public void Dispose()
        {
            this.pane = null;
        }
    }
}
