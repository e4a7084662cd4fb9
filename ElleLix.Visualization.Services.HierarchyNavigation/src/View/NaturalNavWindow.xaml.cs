using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Web;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms.Integration;
using System.Windows.Media;
using System.Windows.Threading;
using ElleLix.Client.CommonUtil;
using ElleLix.Diagnostics;
using ElleLix.Visualization.Client.Application;
using ElleLix.Visualization.Client.Application.View;
using ElleLix.Visualization.Client.Common;
using ElleLix.Visualization.Client.Core.Utility;
using ElleLix.Visualization.Services.HierarchyNavigation.ViewModel;

namespace ElleLix.Visualization.Services.HierarchyNavigation.View
{
    /// <summary>
    /// Interaction logic for NaturalNavWindow.xaml
    /// </summary>
    public partial class NaturalNavWindow : UserActivityWindow, IDisposable
    {
        /// <summary>
        /// Set once from the constructor argument and dereferenced without null checks throughout,
        /// so a null display fails in the constructor.
        /// </summary>
        private readonly Display display;

        private readonly IShowContent showContentService;

        private Window parentWindow;

        private FrameworkElement paneElement;

        private DisplayHierarchyView displayHierarchyView;

        private DisplayHierarchyViewModel displayHierarchyViewModel;

        private bool initialized;

        private DispatcherTimer initializationTimer;

        private bool hasNativeControl;

        private SlideInWindow parentSlideInWindow;

        private ContentPaneBase pane;

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="NaturalNavWindow" /> class.
        /// </summary>
        /// <param name="display">The display.</param>
        /// <param name="pane">The pane</param>
        /// <param name="showContentService">The show content service.</param>
        internal NaturalNavWindow(Display display, ContentPaneBase pane, IShowContent showContentService)
        {
            this.display = display;
            this.showContentService = showContentService;

            // Without a display element no Loaded handler is attached. paneElement then stays null
            // and InitializeAndShowWindow returns early, so the window never initializes or shows.
            if (this.display.FrameworkElement != null)
            {
                this.display.FrameworkElement.Loaded += DisplayElement_Loaded;
            }

            this.InitializeComponent();
            this.pane = pane;

            // The view model and view live as long as this window; UnInitialize disposes both and
            // sets them to null.
            this.displayHierarchyViewModel = new DisplayHierarchyViewModel(display, pane, this.showContentService);
            this.displayHierarchyView = new DisplayHierarchyView(this.displayHierarchyViewModel);
            this.rootGrid.Children.Add(this.displayHierarchyView); //// for supporting native controls
        }

        /// <summary>
        /// Finalizes an instance of the <see cref="NaturalNavWindow"/> class.
        /// </summary>
        ~NaturalNavWindow()
        {
            try
            {
                this.Dispose(false);
                Logger.LogDispose(this.GetType().FullName);
            }
            catch
            {
                // ignored
            }
        }

        #endregion

        #region IDisposable

        /// <summary>
        /// Performs application-defined tasks associated with freeing, releasing, or resetting unmanaged resources.
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Sets the navigation button visibility.
        /// </summary>
        /// <param name="value">The value.</param>
        internal void SetNavigationButtonVisibility(Visibility value)
        {
            if (value == Visibility.Hidden)
            {
                this.displayHierarchyView.HideNavigationButtons();
            }
            else
            {
                this.displayHierarchyView.ShowNavigationButtons();
            }
        }

        private void Dispose(bool disposing)
        {
            // Only the explicit Dispose path unhooks events and disposes the view. Those are WPF
            // objects bound to the dispatcher thread, and the finalizer thread must not touch
            // them, so the finalizer only logs.
            if (!disposing)
            {
                return;
            }

            this.UnInitialize();
        }

        #endregion

        /// <summary>
        /// Uninitializes this window.
        /// </summary>
        private void UnInitialize()
        {
            // Dispose, OnClosed and TryClose all run this, and TryClose runs it twice (directly,
            // then via Close and OnClosed). Every step is guarded by a null check or the
            // initialized flag, so repeat calls do nothing.
            if (this.initializationTimer != null)
            {
                this.initializationTimer.Stop();
                this.initializationTimer.Tick -= this.InitializationTimer_Tick;
                this.initializationTimer = null;
            }

            if (this.paneElement != null)
            {
                // The mouse handlers were attached only for panes without native controls, so they
                // are removed under the same condition.
                if (!this.hasNativeControl)
                {
                    this.paneElement.PreviewMouseMove -= PaneElement_MouseMove;
                    this.paneElement.MouseLeave -= PaneElement_MouseLeave;
                }

                this.paneElement.SizeChanged -= PaneElement_SizeChanged;
            }

            if (this.display.FrameworkElement != null)
            {
                this.display.FrameworkElement.IsVisibleChanged -= this.FrameworkElement_IsVisibleChanged;
                this.display.FrameworkElement.Loaded -= DisplayElement_Loaded;
            }

            if (this.displayHierarchyViewModel != null)
            {
                this.displayHierarchyViewModel.Dispose();
                this.displayHierarchyViewModel = null;
            }

            if (this.displayHierarchyView != null)
            {
                this.displayHierarchyView.Dispose();
                this.displayHierarchyView = null;
            }

            this.pane = null;

            if (this.initialized)
            {
                // ReSharper disable once PossibleNullReferenceException
                var parent = this.Owner;
                parent.LocationChanged -= this.OnWindowLocationChanged;
                parent.SizeChanged -= this.OnWindowSizeChanged;

                if (this.parentSlideInWindow != null)
                {
                    this.parentSlideInWindow.SlideInStateChanged -= this.ParentSlideInWindow_SlideInStateChanged;
                    this.parentSlideInWindow = null;
                }

                this.initialized = false;
            }
        }

        #region Public methods

        /// <summary>
        /// Gets the pane.
        /// </summary>
        /// <returns>Pane corresponding to this window.</returns>
        internal ContentPaneBase GetPane()
        {
            return this.pane;
        }

        /// <summary>
        /// Determines whether the display contains the native control or not
        /// </summary>
        /// <returns><c>true</c> if the display has native controls, otherwise <c>false</c></returns>
        internal bool HasNativeControl()
        {
            return this.hasNativeControl;
        }

        #endregion Public methods

        #region Event handlers

        /// <summary>
        /// Handles the Loaded event of the displayElement control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="RoutedEventArgs" /> instance containing the event data.</param>
        private void DisplayElement_Loaded(object sender, RoutedEventArgs e)
        {
            var displayElement = this.display.FrameworkElement;
            if (displayElement != null)
            {
                // Loaded can fire again when the element is re-attached to the tree. Unsubscribing
                // here keeps the setup and its event subscriptions from being repeated.
                displayElement.Loaded -= DisplayElement_Loaded;
                this.hasNativeControl = HasNativeControl(displayElement);
                if (this.hasNativeControl)
                {
                    // Mouse input over a WindowsFormsHost goes to the hosted Win32 control, so the
                    // WPF mouse handlers would not trigger initialization. A one-shot 0.5 s timer
                    // initializes instead, without auto-hide, so the buttons stay shown.
                    this.initializationTimer = new DispatcherTimer { Interval = TimeSpan.FromSeconds(0.50) };
                    this.initializationTimer.Tick += this.InitializationTimer_Tick;
                    this.initializationTimer.Start();
                }

                displayElement.IsVisibleChanged += this.FrameworkElement_IsVisibleChanged;
            }

            this.paneElement = this.display.GetNavigationContainerOnPane(this.showContentService);
            if (this.paneElement != null)
            {
                if (!this.hasNativeControl)
                {
                    this.paneElement.PreviewMouseMove += PaneElement_MouseMove;
                    this.paneElement.MouseLeave += PaneElement_MouseLeave;
                }

                this.paneElement.SizeChanged += PaneElement_SizeChanged;
            }
        }

        /// <summary>
        /// Handles the MouseMove event of the paneElement control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="MouseEventArgs" /> instance containing the event data.</param>
        private void PaneElement_MouseMove(object sender, System.Windows.Input.MouseEventArgs e)
        {
            if (!this.initialized)
            {
                // Initialization is deferred to the first mouse move over the pane. Buttons shown
                // this way auto-hide.
                this.InitializeAndShowWindow(true);
            }

            if (this.IsVisible)
            {
                this.displayHierarchyView.ShowNavigationButtons();
            }
        }

        /// <summary>
        /// Handles the MouseLeave event of the paneElement control.
        /// </summary>
        /// <param name="sender">The source of the event</param>
        /// <param name="e">The <see cref="MouseEventArgs" /> instance containing the event data.</param>
        private void PaneElement_MouseLeave(object sender, System.Windows.Input.MouseEventArgs e)
        {
            if (!this.IsVisible)
            {
                return;
            }

            var element = sender as FrameworkElement;
            var point = e.GetPosition(element);
            // Leave is ignored while the pointer is still within the pane's bounds, edges
            // included. The buttons hide only once the pointer is actually outside.
            if ((point.X >= 0) && (point.Y >= 0) && (point.X <= element.ActualWidth) && (point.Y <= element.ActualHeight))
            {
                return;
            }

            this.displayHierarchyView.HideNavigationButtonsOnMouseLeave();
        }

        /// <summary>
        /// Handles the SizeChanged event of the paneElement control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="SizeChangedEventArgs" /> instance containing the event data.</param>
        private void PaneElement_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            this.UpdateDimensionsBasedOnAssociatedPane();
        }

        /// <summary>
        /// Handles the Tick event of the initializationTimer control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs" /> instance containing the event data.</param>
        private void InitializationTimer_Tick(object sender, EventArgs e)
        {
            // Stopping first makes the tick run only once.
            this.initializationTimer.Stop();
            if (!this.initialized)
            {
                this.InitializeAndShowWindow(false);
            }

            if (this.IsVisible)
            {
                this.displayHierarchyView.ShowNavigationButtons();
            }
        }

        /// <summary>
        /// Handles the IsVisibleChanged event of the display FrameworkElement object.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="DependencyPropertyChangedEventArgs" /> instance containing the event data.</param>
        private void FrameworkElement_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // The window is shown only after InitializeAndShowWindow has set parentWindow; before
            // that it stays hidden. When showing, the window becomes visible before its buttons;
            // when hiding, the buttons go before the window.
            if (this.display.FrameworkElement != null && this.display.FrameworkElement.IsVisible && this.parentWindow != null)
            {
                this.Visibility = Visibility.Visible;
                this.displayHierarchyView.ShowNavigationButtonsOnVisible();
            }
            else
            {
                this.displayHierarchyView.HideNavigationButtonsOnInVisible();
                this.Visibility = Visibility.Hidden;
            }

            Logger.LogCustom(
                CustomFlags.Navigation,
                () => $"Navigation buttons window for display {this.display.DisplayName} visibility set to {this.Visibility}");
        }

        /// <summary>
        /// SlideInStateChanged event handler for the parent slide-in window
        /// </summary>
        /// <param name="sender">The source that raised the event</param>
        /// <param name="e">EventArgs for the event</param>
        private void ParentSlideInWindow_SlideInStateChanged(object sender, EventArgs e)
        {
            // Slide-in changes are ignored while the display itself is hidden, so opening a
            // slide-in cannot reveal the overlay for an invisible display.
            if (this.display.FrameworkElement != null && !this.display.FrameworkElement.IsVisible)
            {
                return;
            }

            if (this.parentSlideInWindow != null && this.parentSlideInWindow.SlideInState == SlideInState.Visible)
            {
                this.Visibility = Visibility.Visible;
                this.displayHierarchyView.ShowNavigationButtonsOnVisible();
            }
            else
            {
                this.displayHierarchyView.HideNavigationButtonsOnInVisible();
                this.Visibility = Visibility.Hidden;
            }
        }

        #endregion Event handlers

        #region Private methods

        /// <summary>
        /// Determines whether the displayElement contains the native controls or not.
        /// </summary>
        /// <param name="displayElement"><see cref="FrameworkElement"/></param>
        /// <returns><c>true</c> if the display has native controls, otherwise <c>false</c></returns>
        private static bool HasNativeControl(FrameworkElement displayElement)
        {
            if (displayElement is IHostNativeControls hostNativeControls)
            {
                if (hostNativeControls.HasNativeControl)
                {
                    return true;
                }
            }

            // An IHostNativeControls element that reports false still falls through to this search
            // for a WindowsFormsHost anywhere below the display element.
            return displayElement.FindVisualChild<WindowsFormsHost>() != null;
        }

        /// <summary>
        /// Raises the <see cref="E:System.Windows.Window.Closed" /> event.
        /// </summary>
        /// <param name="e">Event data for the event.</param>
        protected override void OnClosed(EventArgs e)
        {
            this.UnInitialize();
            base.OnClosed(e);
        }

        /// <summary>
        /// Initializes the and show window.
        /// </summary>
        /// <param name="autoHideNavButtons">if set to <c>true</c> [Auto hide navigation buttons].</param>
        internal void InitializeAndShowWindow(bool autoHideNavButtons)
        {
            if (this.paneElement == null)
            {
                return;
            }

            // The flag is set before any later step can fail, which keeps a repeated mouse move or
            // tick from running initialization again.
            this.initialized = true;
            // ReSharper disable once PossibleNullReferenceException
            this.displayHierarchyView.InitializeOnLoad(autoHideNavButtons);
            var parent = CommonHelper.GetWindow(this.paneElement);
            parent.LocationChanged += this.OnWindowLocationChanged;
            parent.SizeChanged += this.OnWindowSizeChanged;
            this.parentWindow = parent;
            // As an owned window it stays above its owner and minimizes and closes along with it.
            this.Owner = parent;
            var isSlideInPaneActive = parent is AcfWindow acfWindow && acfWindow.SlideInHostWindow?.IsSlideInPaneActive == true;
            // While an AcfWindow's slide-in pane is active the window is not shown. Subsequent
            // visibility changes only set Visibility.
            if (!isSlideInPaneActive)
            {
                this.Show();
            }

            // Show makes the window visible, so this corrects it to Hidden when the display or the
            // parent window is not visible.
            this.SetVisibility(parent);

            // register to SlideInStateChanged event to be notified of slide-in open/close events
            this.parentSlideInWindow = parent as SlideInWindow;
            if (this.parentSlideInWindow != null)
            {
                this.parentSlideInWindow.SlideInStateChanged += this.ParentSlideInWindow_SlideInStateChanged;
            }

            // Sizing runs after Owner and parentWindow are set, because
            // UpdateDimensionsBasedOnAssociatedPane does nothing while parentWindow is null.
            this.UpdateDimensionsBasedOnAssociatedPane();

            foreach (Window window in parent.OwnedWindows)
            {
                if (window is AcfWindow)
                {
                    // Setting Topmost on and then off raises each owned AcfWindow above the
                    // overlay that was just shown, without leaving it topmost.
                    window.Topmost = true;
                    window.Topmost = false;
                }
            }
        }

        /// <summary>
        /// Sets the visibility.
        /// </summary>
        /// <param name="parent">The parent.</param>
        private void SetVisibility(Window parent)
        {
            if (this.display?.FrameworkElement != null)
            {
                // ReSharper disable once PossibleNullReferenceException
                this.Visibility = this.display.FrameworkElement.IsVisible && parent.IsVisible
                    ? Visibility.Visible
                    : Visibility.Hidden;
            }
        }

        /// <summary>
        /// Closes this instance safely.
        /// </summary>
        internal void TryClose()
        {
            this.UnInitialize();
            this.Close();
        }

        /// <summary>
        /// Called when [window location changed].
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs" /> instance containing the event data.</param>
        private void OnWindowLocationChanged(object sender, EventArgs e)
        {
            this.UpdateDimensionsBasedOnAssociatedPane();
        }

        /// <summary>
        /// Called when [window size changed].
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="SizeChangedEventArgs" /> instance containing the event data.</param>
        private void OnWindowSizeChanged(object sender, SizeChangedEventArgs e)
        {
            this.UpdateDimensionsBasedOnAssociatedPane();
        }

        /// <summary>
        /// Updates the width and height of the window based on the width and height of the associated window
        /// </summary>
        internal void UpdateDimensionsBasedOnAssociatedPane()
        {
            Logger.LogTrace(() => $"UpdateDimensionsBasedOnAssociatedPane StartTime:{DateTime.Now.ToString("hh:mm:ss:ffffff")}");
            if (this.paneElement == null)
            {
                return;
            }

            // ReSharper disable once PossibleNullReferenceException
            if (!this.paneElement.IsVisible)
            {
                return;
            }

            if (this.parentWindow != null)
            {
                var screenRect = GetScreenRect(this.paneElement);
                // Rect.Intersect yields Rect.Empty when the pane is fully clipped, and its Width
                // and Height are negative infinity. In that case the window collapses to 0 x 0.
                if (!(screenRect.Width >= 0) && !(screenRect.Height >= 0))
                {
                    this.Width = 0;
                    this.Height = 0;
                    return;
                }

                // screenRect is relative to the root visual. This converts its origin to desktop
                // coordinates for Left and Top.
                var point = ScreenHelper.ToDesktopPosition(this.parentWindow, screenRect.X, screenRect.Y);
                // Each property is assigned only when it differs, which avoids moving or resizing
                // the window when nothing changed.
                if (this.Width != screenRect.Width)
                {
                    this.Width = screenRect.Width;
                }

                if (this.Height != screenRect.Height)
                {
                    this.Height = screenRect.Height;
                }

                if (this.Left != point.X)
                {
                    this.Left = point.X;
                }

                if (this.Top != point.Y)
                {
                    this.Top = point.Y;
                }

                // Buttons are sized from the window size just applied, so this must follow the
                // Width and Height updates.
                this.displayHierarchyView?.AdjustButtonsSize(new Size(this.Width, this.Height));
                this.displayHierarchyView?.AdjustButtonsPosition();
            }


            Logger.LogTrace(() => $"UpdateDimensionsBasedOnAssociatedPane EndTime:{DateTime.Now.ToString("hh:mm:ss:ffffff")}");


        }

        /// <summary>
        /// Gets the rectangle corresponding to the pane's size and location within the Window (in client coordinates)
        /// </summary>
        /// <param name="pane"><see cref="FrameworkElement"/></param>
        /// <returns>The rectangle corresponding to the pane's size and location within the window</returns>
        private static Rect GetScreenRect(FrameworkElement pane)
        {
            var rootElement = PresentationSource.FromVisual(pane).RootVisual;
            var transform = pane.TransformToAncestor(rootElement);
            var rect = new Rect(
                transform.Transform(new Point(0, 0)),
                transform.Transform(new Point(pane.ActualWidth, pane.ActualHeight)));

            // The rectangle is clipped by every ancestor's bounds, so parts hidden by a scroller
            // or a smaller container are excluded. Example: a pane spanning 0 to 800 inside an
            // ancestor spanning 0 to 500 gives a width of 500.
            for (DependencyObject parent = VisualTreeHelper.GetParent(pane); parent != null; parent = VisualTreeHelper.GetParent(parent))
            {
                var parentFrameworkElement = parent as FrameworkElement;
                if (parent is Visual visual && parentFrameworkElement != null)
                {
                    transform = visual.TransformToAncestor(rootElement);
                    var start = transform.Transform(new Point(0, 0));
                    var end = transform.Transform(new Point(parentFrameworkElement.ActualWidth, parentFrameworkElement.ActualHeight));
                    Rect parentRect = new Rect(start, end);
                    rect.Intersect(parentRect);
                }
            }

            return rect;
        }

        #endregion Private methods
    }
}
