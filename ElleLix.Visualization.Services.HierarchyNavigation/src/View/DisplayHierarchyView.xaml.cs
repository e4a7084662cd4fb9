using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Threading;
using ElleLix.Diagnostics;
using ElleLix.Visualization.Client.Application.View;
using ElleLix.Visualization.Client.Common;
using ElleLix.Visualization.Services.HierarchyNavigation.ViewModel;

namespace ElleLix.Visualization.Services.HierarchyNavigation.View
{
    public sealed partial class DisplayHierarchyView : IDisposable
    {
        /// <summary>
        /// Primary Text attached property.
        /// </summary>
        public static readonly DependencyProperty PrimaryTextProperty =
            DependencyProperty.RegisterAttached("PrimaryText",
                typeof (string), typeof (DisplayHierarchyView),
                new FrameworkPropertyMetadata(null));

        /// <summary>
        /// Secondary Text attached property.
        /// </summary>
        public static readonly DependencyProperty SecondaryTextProperty =
            DependencyProperty.RegisterAttached("SecondaryText",
                typeof (string), typeof (DisplayHierarchyView),
                new FrameworkPropertyMetadata(null));

        /// <summary>
        /// Content Level attached property.
        /// </summary>
        public static readonly DependencyProperty ContentLevelProperty =
            DependencyProperty.RegisterAttached("ContentLevel",
                typeof (int), typeof (DisplayHierarchyView),
                new FrameworkPropertyMetadata(null));

        /// <summary>
        /// Gets the primary text from the specified dependency object.
        /// </summary>
        /// <param name="obj">The dependency object.</param>
        /// <returns>The DisplayName of the LevelItem.</returns>
        public static string GetPrimaryText(DependencyObject obj)
        {
            return (string) obj.GetValue(PrimaryTextProperty);
        }


        /// <summary>
        /// Sets the primary text for specified dependency object.
        /// </summary>
        /// <param name="obj">The dependency object.</param>
        /// <param name="value">The DisplayName.</param>
        public static void SetPrimaryText(DependencyObject obj, string value)
        {
            obj.SetValue(PrimaryTextProperty, value);
        }


        /// <summary>
        /// Gets the secondary text from the specified dependency object.
        /// </summary>
        /// <param name="obj">The dependency object.</param>
        /// <returns>The PopupText of the LevelItem.</returns>
        public static string GetSecondaryText(DependencyObject obj)
        {
            return (string) obj.GetValue(SecondaryTextProperty);
        }


        /// <summary>
        /// Sets the secondary text for specified dependency object.
        /// </summary>
        /// <param name="obj">The dependency object.</param>
        /// <param name="value">The PopupText.</param>
        public static void SetSecondaryText(DependencyObject obj, string value)
        {
            obj.SetValue(SecondaryTextProperty, value);
        }


        /// <summary>
        /// Gets the content level from the specified dependency object.
        /// </summary>
        /// <param name="obj">The dependency object.</param>
        /// <returns>The ContentLevel of the LevelItem.</returns>
        public static int GetContentLevel(DependencyObject obj)
        {
            return (int) obj.GetValue(ContentLevelProperty);
        }


        /// <summary>
        /// Sets the content level for specified dependency object.
        /// </summary>
        /// <param name="obj">The dependency object.</param>
        /// <param name="value">The ContentLevel.</param>
        public static void SetContentLevel(DependencyObject obj, int value)
        {
            obj.SetValue(ContentLevelProperty, value);
        }

        #region Public Constructors
        /// <summary>
        /// Constructor.
        /// </summary>
        internal DisplayHierarchyView(DisplayHierarchyViewModel displayHierarchyViewModel)
        {
            display = displayHierarchyViewModel.Display;
            this.displayHierarchyViewModel = displayHierarchyViewModel;
            // The lock is static, so InitializeComponent runs for one instance at a time across
            // all instances.
            lock (lockObject)
            {
                InitializeComponent();
            }
            // The order here defines the indices that FindButtonCloserToMouse returns and that
            // SetNavigationButtonOpacity loops over.
            navButtons = new Button[] { leftButton, rightButton, topButton, bottomButton };
        }

        /// <summary>
        /// Dispose(false) releases nothing, so the timer is only released by an explicit Dispose.
        /// Any exception here is swallowed.
        /// </summary>
        ~DisplayHierarchyView()
        {
            try
            {
                Dispose(false);
                Logger.LogDispose(GetType().FullName);
            }
            catch { /*ignore exception during dispose*/ }
        }

        #endregion Public Constructors

        #region Internal Methods

        /// <summary>
        /// Intializes parameters on UserControl load
        /// </summary>
        /// <param name="autoHideNavButtons"></param>
        internal void InitializeOnLoad(bool autoHideNavButtons)
        {
            this.autoHideNavButtons = autoHideNavButtons;
            navButtonContainer.DataContext = displayHierarchyViewModel;
        }

        /// <summary>
        /// Show/Open Navigation buttons
        /// </summary>
        internal void ShowNavigationButtons()
        {
            // This sets the opacity of the individual buttons, not the container, so it runs on
            // every call, including when the container is already shown.
            SetNavigationButtonOpacity();
            if (!navButtonContainer.IsVisible)
            {
                // Opacity is zeroed before the container becomes visible, so it does not flash at
                // full opacity before the fade starts.
                navButtonContainer.Opacity = 0;
                navButtonContainer.Visibility = Visibility.Visible;
                // This must come after the container is made visible. Each Adjust* method returns
                // early when its button's IsVisible is false, and IsVisible stays false while the
                // container is Hidden.
                AdjustButtonsPosition();
                DoubleAnimation dblAnim = new DoubleAnimation
                {
                    From = 0,
                    To = 1,
                    Duration = TimeSpan.FromSeconds(0.3 /* Secs */)
                };
                // The animation keeps holding Opacity at 1 once it ends, so local Opacity writes
                // on the container have no visible effect until a new animation replaces it.
                navButtonContainer.BeginAnimation(OpacityProperty, dblAnim);
            }
            if (autoHideNavButtons)
            {
                if (autoHideTimer != null && autoHideTimer.IsEnabled)
                {
                    // When the timer is already running, it is not restarted. The next tick is
                    // skipped instead, so the buttons stay up for between 3 and 6 seconds after
                    // the latest show.
                    skipNextAutoHideTimerEvent = true;
                    return;
                }
                StartAutoHideTimer();
            }
        }

        /// <summary>
        /// Hide/Close Navigation buttons
        /// </summary>
        internal void HideNavigationButtons()
        {
            // Hidden keeps the layout space reserved, so the grid does not re-measure, but
            // IsVisible becomes false for all buttons.
            navButtonContainer.Visibility = Visibility.Hidden;
            Logger.LogCustom(ElleLix.CustomFlags.Navigation, () => string.Format("Closing nav button for {0}", display.DisplayName));
            // Stopping the timer means a later show starts a fresh 3-second wait.
            StopAutoHideTimer();
        }

        /// <summary>
        /// Method to Refresh Links and State of the navigation buttons and show navigation buttons 
        /// on view Visible
        /// </summary>
        internal void ShowNavigationButtonsOnVisible()
        {
            // The DataContext is set again because HideNavigationButtonsOnInVisible clears it.
            navButtonContainer.DataContext = displayHierarchyViewModel;
            displayHierarchyViewModel?.RefreshNavigationButtons();

            // Show ODNs in case only AutoHide is set to 'False'
            if (!autoHideNavButtons)
            {
                ShowNavigationButtons();
            }
        }
        /// <summary>
        /// Method to Hide navigation buttons on InVisible
        /// </summary>
        internal void HideNavigationButtonsOnInVisible()
        {
            HideNavigationButtons();
            navButtonContainer.DataContext = null;
        }


        /// <summary>
        /// Method to Hide navigation buttons on MouseLeave
        /// </summary>
        internal void HideNavigationButtonsOnMouseLeave()
        {
            // The buttons stay open while the pointer has moved onto one of them.
            if (!IsMouseOnButton())
            {
                HideNavigationButtons();
            }
        }

        /// <summary>
        /// Method to Adjust button position based on slide in pane position, width and display position
        /// </summary>
        internal void AdjustButtonsPosition()
        {
            // Find the parent Window of the display
            if (display.FrameworkElement == null) { return; }
            Window acfWindow = CommonHelper.GetWindow(display.FrameworkElement);
            if (acfWindow == null) { return; }

            // Positions are adjusted only inside an AcfWindow whose Content is a FrameworkElement.
            // Otherwise the buttons keep their current margins and widths.
            if (acfWindow is AcfWindow)
            {
                if (acfWindow.Content is FrameworkElement acfWindowRootElement)
                {
                    AdjustLeftButtonPosition(acfWindowRootElement);
                    AdjustRightButtonPosition(acfWindowRootElement);
                    AdjustTopButtonPosition(acfWindowRootElement);
                    AdjustBottomButtonPosition(acfWindowRootElement);
                }
            }
        }

        /// <summary>
        /// The side buttons are rotated, so their Width follows the window height. The top and
        /// bottom buttons follow the window width.
        /// </summary>
        internal void AdjustButtonsSize(Size windowSize)
        {
            SetTopBottomButtonWidth(windowSize.Width);
            SetLeftRightButtonWidth(windowSize.Height);
        }
        #endregion Internal Methods

        #region Private Methods

        private void SetTopBottomButtonWidth(double paneWidth)
        {
            // This gives 80% of the pane, capped at 200. A pane of 150 gives 120, and a pane of
            // 300 gives 200.
            double slideInTabLength = paneWidth * 0.8;
            topButton.Width = bottomButton.Width = Math.Min(200, slideInTabLength);
        }

        private void SetLeftRightButtonWidth(double paneHeight)
        {
            double slideInTabLength = paneHeight * 0.8;
            leftButton.Width = rightButton.Width = Math.Min(200, slideInTabLength);
        }

        private static double GetSlideInTabLength(double rootElementLength)
        {
            // The tab is 10% of the root length but never shorter than 50. A root of 400 gives 50,
            // and a root of 1000 gives 100.
            return rootElementLength * SlideInPaneTabRatio <= MinSlideInPaneTabLength ? MinSlideInPaneTabLength : rootElementLength * SlideInPaneTabRatio;
        }

        private void NavigationButton_MouseEnter(object sender, MouseEventArgs e)
        {
            // Without auto-hide, hovering is the only thing that changes a button's opacity,
            // moving it between 0.4 and 1.0.
            if (sender is Button button && !autoHideNavButtons)
            {
                button.Opacity = NavigationButtonsOpacityMax;
            }
        }

        private void NavigationButton_MouseLeave(object sender, MouseEventArgs e)
        {
            if (sender is Button button && !autoHideNavButtons)
            {
                button.Opacity = NavigationButtonsOpacityMin;
            }
        }

        private void AdjustLeftButtonPosition(FrameworkElement acfWindowRootElement)
        {
            if (!displayHierarchyViewModel.HasLeftSlideIn || !leftButton.IsVisible)
            {
                return;
            }

            Logger.LogTrace(() => $"AdjustLeftButtonPosition -StartTime :{DateTime.Now:hh:mm:ss:ffffff}",null);

            // Get original button position, use acfWindowRootElement as relative root
            Point originalLocation = leftButton.TranslatePoint(new Point(0, 0), acfWindowRootElement);

            // Compute the middle dividing line of the slide in pane
            double rootElementHeight = acfWindowRootElement.ActualHeight;
            double EllelixChartLengthHeight = GetSlideInTabLength(rootElementHeight);

            // Here minY equals tabStart. Only maxY adds the button length (ActualWidth, which is
            // vertical after rotation).
            double minY = rootElementHeight / 2 - EllelixChartLengthHeight / 2;
            double maxY = rootElementHeight / 2 + EllelixChartLengthHeight / 2 + leftButton.ActualWidth;
            double tabStart = rootElementHeight / 2 - EllelixChartLengthHeight / 2;

            // Compute the region the LHS EllelixChart occupies
            Rect ellelixChartRegion = new Rect(0, tabStart, SlideInPaneTabThickness - 1, EllelixChartLengthHeight);

            // Compute current ODN button's region, apply all lhs + rhs + top + bottom space, this will force all buttons apart from each other
            Point buttonPosition = TranslatePoint(new Point(0, 0), acfWindowRootElement);
            // The band checked for overlap is the left edge of this control, (16 - 1) * 2 = 30
            // wide. It is leftButton.Width tall and centered vertically, because the rotated
            // button's Width runs along the vertical axis.
            Rect buttonPositionRect = new Rect(buttonPosition.X, buttonPosition.Y + this.ActualHeight / 2 - leftButton.Width / 2, (SlideInPaneTabThickness - 1) * 2, leftButton.Width);
            // Check if ODN button's region intersects with EllelixChart region, if true move the button
            bool movingRequired = buttonPositionRect.IntersectsWith(ellelixChartRegion);
            double buttonCenter = 0;

            if (movingRequired)
            {

                // Compute available space on top and bottom to place the button, this include distance between acf window root and the outer most reference element to acf window root.
                double viewTop = buttonPosition.Y;
                double viewBottom = buttonPosition.Y + this.ActualHeight;
                buttonCenter = viewTop + this.ActualHeight / 2;

                // A true result means the control's center lies strictly below the root's midline.
                // The else branch then measures the part of the control below the tab.
                bool bottomSpaceAvailable = SlideButtonTopOrBottomSpaceAvailable(rootElementHeight, buttonCenter);
                double topOrBottomSpace;
                if (!bottomSpaceAvailable)
                {
                    // Top space available is from start of root element to slide in mid - 50 / 2 (gap)
                    topOrBottomSpace = (rootElementHeight / 2 - EllelixChartLengthHeight / 2) - viewTop;

                }
                else
                {
                    double bottomSlideInLocation = rootElementHeight / 2 + EllelixChartLengthHeight / 2;
                    topOrBottomSpace = viewBottom - bottomSlideInLocation;
                }

                // With less than 1 pixel of room, the button gets Width 0, which hides it. Its
                // margin is left as it was.
                if (topOrBottomSpace < 1)
                {
                    leftButton.Width = 0;
                    Logger.LogTrace(() => $"AdjustLeftButtonPosition -EndTime :{DateTime.Now:hh:mm:ss:ffffff}",null);
                    return;
                }

                // This uses 80% of the free length, capped at 200. Room of 260 gives 200, and room
                // of 100 gives 80.
                leftButton.Width = Math.Min(200, topOrBottomSpace * .8);

                if (leftButton.Width <= 200)
                {
                    MoveButtonsUpOrDown(leftButton, rootElementHeight, buttonCenter, originalLocation.Y, maxY, minY);
                    Logger.LogTrace(() => $"AdjustLeftButtonPosition -To Top :{DateTime.Now:hh:mm:ss:ffffff}",null);
                }

            }
            else
            {
                // When there is no overlap, the margin is reset so that a shift from an earlier
                // call does not carry over.
                leftButton.Margin = new Thickness(0);
            }

            Logger.LogTrace(() => $"AdjustLeftButtonPosition -EndTime :{DateTime.Now:hh:mm:ss:ffffff}",null);
        }

        private void AdjustRightButtonPosition(FrameworkElement acfWindowRootElement)
        {
            if (!displayHierarchyViewModel.HasRightSlideIn || !rightButton.IsVisible)
            {
                return;
            }

            Logger.LogTrace(() => $"AdjustRightButtonPosition - StartTime :{DateTime.Now:hh:mm:ss:ffffff}",null);

            // Get original button position, use acfWindowRootElement as relative root
            Point originalLocation = rightButton.TranslatePoint(new Point(0, 0), acfWindowRootElement);

            // Compute the middle dividing line of the slide in pane
            double rootElementHeight = acfWindowRootElement.ActualHeight;
            double EllelixChartLengthHeight = GetSlideInTabLength(rootElementHeight);

            double minY = rootElementHeight / 2 - EllelixChartLengthHeight / 2 - rightButton.ActualWidth;
            double maxY = rootElementHeight / 2 + EllelixChartLengthHeight / 2;
            double tabStart = rootElementHeight / 2 - EllelixChartLengthHeight / 2;

            // Compute the region the RHS EllelixChart occupies
            Rect ellelixChartRegion = new Rect(acfWindowRootElement.ActualWidth - (SlideInPaneTabThickness - 1), tabStart, SlideInPaneTabThickness - 1, EllelixChartLengthHeight);

            // Compute current ODN button's region
            Point buttonPosition = TranslatePoint(new Point(0, 0), acfWindowRootElement);
            // This band is the 30-wide strip along the right edge of this control, centered
            // vertically.
            Rect buttonPositionRect = new Rect(buttonPosition.X + this.ActualWidth - (SlideInPaneTabThickness - 1) * 2, buttonPosition.Y + this.ActualHeight / 2 - rightButton.Width / 2, (SlideInPaneTabThickness - 1) * 2, rightButton.Width);
            // Check if ODN button's region intersects with EllelixChart region
            bool movingRequired = buttonPositionRect.IntersectsWith(ellelixChartRegion);
            double buttonCenter = 0;

            // Add top and bottom space, move the ODN buttons
            if (movingRequired)
            {
                double viewTop = buttonPosition.Y; // distance between acf window and outermost reference element.
                double viewBottom = buttonPosition.Y + this.ActualHeight;    //distance between acf window and outermost reference element.
                buttonCenter = viewTop + this.ActualHeight / 2;

                bool bottomSpaceAvailable = SlideButtonTopOrBottomSpaceAvailable(rootElementHeight, buttonCenter);
                double topOrBottomSpace;
                if (!bottomSpaceAvailable)
                {
                    // Top space available is from start of root element to slide in mid - 50 / 2  (gap)
                    topOrBottomSpace = (rootElementHeight / 2 - EllelixChartLengthHeight / 2) - viewTop;
                }
                else
                {
                    double bottomSlideInLocation = rootElementHeight / 2 + EllelixChartLengthHeight / 2;
                    topOrBottomSpace = viewBottom - bottomSlideInLocation;
                }

                if (topOrBottomSpace < 1)
                {
                    rightButton.Width = 0;
                    Logger.LogTrace(() => $"AdjustRightButtonPosition - EndTime :{DateTime.Now:hh:mm:ss:ffffff}",null);
                    return;
                }

                rightButton.Width = Math.Min(200, topOrBottomSpace * .8);

                if (rightButton.Width <= 200)
                {
                    MoveButtonsUpOrDown(rightButton, rootElementHeight, buttonCenter, originalLocation.Y, maxY, minY);
                    Logger.LogTrace(() => $"AdjustRightButtonPosition - to Top :{DateTime.Now:hh:mm:ss:ffffff}",null);
                }

            }
            else
            {
                rightButton.Margin = new Thickness(0);
            }

            Logger.LogTrace(() => $"AdjustRightButtonPosition - EndTime :{DateTime.Now:hh:mm:ss:ffffff}",null);
        }

        /// <summary>
        /// Here buttonCenter is the center of this control in root coordinates, not the tab's edge.
        /// </summary>
        private static void MoveButtonsUpOrDown(Button button, double rootElementHeight, double buttonCenter, double oldY, double maxY, double minY)
        {
            //There is space between ACF element edges to the EllelixChart - so if item is on last 50px of EllelixChart, move it down, otherwise move it up.
            if (buttonCenter > rootElementHeight / 2)
            {
                // The button is vertically centered, so a one-sided top margin moves it by only
                // half its size. Doubling the distance (plus 1) shifts it by about the full
                // distance. For example, oldY 420 and maxY 455 give a margin increase of 71 and a
                // move of about 35.5.
                double offset = (maxY - oldY) * 2 /* to make back and forth traveling nicer */;
                // The new margin builds on the current one. oldY was measured with the current
                // margin already applied.
                button.Margin = new Thickness(0, button.Margin.Top + offset + 1, 0, 0); // Move down    1 is to eliminate odd number being converted to even, as this will move buttons far apart.
            }
            else
            {
                // A top margin that is reduced, or negative, moves the centered button up by half
                // the change. This mirrors the downward case.
                double offset = (oldY - minY) * 2;  // To make back and forth traveling nicer.
                button.Margin = new Thickness(0, button.Margin.Top - offset - 1, 0, 0); // Move up  1 is to eliminate odd number being converted to even, as this will move buttons far apart.
            }
        }

        /// <summary>
        /// A center exactly on the midline counts as the upper half and returns false.
        /// </summary>
        private static bool SlideButtonTopOrBottomSpaceAvailable(double rootElementHeight, double buttonCenter)
        {
            //There is space between ACF element edges to the EllelixChart, try the lower space
            if (buttonCenter > rootElementHeight / 2)    //in bottom half
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        private void AdjustTopButtonPosition(FrameworkElement acfWindowRootElement)
        {
            if (!displayHierarchyViewModel.HasTopSlideIn || !topButton.IsVisible)
            {
                return;
            }

            Logger.LogTrace(() => $"AdjustTopButtonPosition StartTime:{DateTime.Now:hh:mm:ss:ffffff}",null);

            // Get original button position, use acfWindowRootElement as relative root
            Point originalLocation = topButton.TranslatePoint(new Point(0, 0), acfWindowRootElement);


            // Compute the middle dividing line of the slide in pane
            double rootElementWidth = acfWindowRootElement.ActualWidth;
            double EllelixChartLengthWidth = GetSlideInTabLength(rootElementWidth);
            // Width is NaN until it has been set in code, because the XAML sets only Height.
            // ActualWidth is used in that case.
            double buttonWidth = double.IsNaN(topButton.Width) ? topButton.ActualWidth : topButton.Width;

            double minX = rootElementWidth / 2 - EllelixChartLengthWidth / 2 - buttonWidth;
            double maxX = rootElementWidth / 2 + EllelixChartLengthWidth / 2;
            double tabStart = rootElementWidth / 2 - EllelixChartLengthWidth / 2;

            // Compute the region the Top EllelixChart occupies
            Rect ellelixChartRegion = new Rect(tabStart, 0, EllelixChartLengthWidth, SlideInPaneTabThickness - 1);

            // Compute current ODN button's region
            Point buttonPosition = TranslatePoint(new Point(0, 0), acfWindowRootElement);
            // The band here is 30 high along the top of this control, centered horizontally. Its
            // length is topButton.Width.
            Rect buttonPositionRect = new Rect(buttonPosition.X + this.ActualWidth / 2 - topButton.Width / 2, buttonPosition.Y, topButton.Width, (SlideInPaneTabThickness - 1) * 2);
            // Check if ODN button's region intersects with EllelixChart region
            bool movingRequired = buttonPositionRect.IntersectsWith(ellelixChartRegion);
            double buttonCenter = 0;

            // Add top and bottom space, move the ODN buttons
            if (movingRequired)
            {
                double viewLeft = buttonPosition.X; // distance between acf window and outermost reference element.
                double viewRight = buttonPosition.X + this.ActualWidth;    //distance between acf window and outermost reference element.
                buttonCenter = viewLeft + this.ActualWidth / 2;

                bool leftSpaceAvailable = SlideButtonLeftOrRightSpaceAvailable(rootElementWidth, buttonCenter);
                double leftOrRightSpace;
                // A true result means the control's center is strictly left of the root's midline.
                // The space measured is then from the control's left edge to the tab's left edge.
                if (leftSpaceAvailable)
                {
                    // Left space available is from start of root element to slide in mid - 50 / 2  (gap)
                    leftOrRightSpace = rootElementWidth / 2 - EllelixChartLengthWidth / 2 - viewLeft;
                }
                else
                {
                    double rightSlideInLocation = rootElementWidth / 2 + EllelixChartLengthWidth / 2;
                    leftOrRightSpace = viewRight - rightSlideInLocation;
                }

                if (leftOrRightSpace < 1)
                {
                    topButton.Width = 0;
                    return;
                }

                // The top button uses the same rule as the side buttons: 80% of the free length,
                // capped at 200.
                topButton.Width = Math.Min(200, leftOrRightSpace * .8);

                if (topButton.Width <= 200)
                {
                    MoveButtonLeftOrRight(topButton, rootElementWidth, buttonCenter, originalLocation.X, maxX, minX);
                    Logger.LogTrace(() => $"AdjustTopButtonPosition - to Right :{DateTime.Now:hh:mm:ss:ffffff}",null);
                }
            }
            else
            {
                topButton.Margin = new Thickness(0);
            }

            Logger.LogTrace(() => $"AdjustTopButtonPosition EndTime:{DateTime.Now:hh:mm:ss:ffffff}",null);
        }

        private void AdjustBottomButtonPosition(FrameworkElement acfWindowRootElement)
        {
            if (!displayHierarchyViewModel.HasBottomSlideIn || !bottomButton.IsVisible)
            {
                return;
            }

            Logger.LogTrace(() => $"AdjustBottomButtonPosition StartTime:{DateTime.Now:hh:mm:ss:ffffff}",null);

            // Get original button position, use acfWindowRootElement as relative root
            Point originalLocation = bottomButton.TranslatePoint(new Point(0, 0), acfWindowRootElement);


            // Compute the middle dividing line of the slide in pane
            double rootElementWidth = acfWindowRootElement.ActualWidth;
            double EllelixChartLengthWidth = GetSlideInTabLength(rootElementWidth);
            double buttonWidth = double.IsNaN(bottomButton.Width) ? bottomButton.ActualWidth : bottomButton.Width;

            double minX = rootElementWidth / 2 - EllelixChartLengthWidth / 2 - buttonWidth;
            double maxX = rootElementWidth / 2 + EllelixChartLengthWidth / 2;
            double tabStart = rootElementWidth / 2 - EllelixChartLengthWidth / 2;

            // Compute the region the Bottom EllelixChart occupies
            Rect ellelixChartRegion = new Rect(tabStart, acfWindowRootElement.ActualHeight - (SlideInPaneTabThickness - 1), EllelixChartLengthWidth, SlideInPaneTabThickness - 1);

            // Compute current ODN button's region
            Point buttonPosition = TranslatePoint(new Point(0, 0), acfWindowRootElement);
            // This band is the bottom 30 pixels of this control. The tab region is the bottom 15
            // pixels of the root.
            Rect buttonPositionRect = new Rect(buttonPosition.X + this.ActualWidth / 2 - bottomButton.Width / 2, buttonPosition.Y + this.ActualHeight - (SlideInPaneTabThickness - 1) * 2, bottomButton.Width, (SlideInPaneTabThickness - 1) * 2);
            // Check if ODN button's region intersects with EllelixChart region
            bool movingRequired = buttonPositionRect.IntersectsWith(ellelixChartRegion);
            double buttonCenter = 0;

            // Add top and bottom space, move the ODN buttons
            if (movingRequired)
            {
                double viewLeft = buttonPosition.X; // distance between acf window and outermost reference element.
                double viewRight = buttonPosition.X + this.ActualWidth;    //distance between acf window and outermost reference element.
                buttonCenter = viewLeft + this.ActualWidth / 2;

                bool leftSpaceAvailable = SlideButtonLeftOrRightSpaceAvailable(rootElementWidth, buttonCenter);
                double leftOrRightSpace;
                if (leftSpaceAvailable)
                {
                    // Left space available is from start of root element to slide in mid - 50 / 2 (gap)
                    leftOrRightSpace = rootElementWidth / 2 - EllelixChartLengthWidth / 2 - viewLeft;
                }
                else
                {
                    double rightSlideInLocation = rootElementWidth / 2 + EllelixChartLengthWidth / 2;
                    leftOrRightSpace = viewRight - rightSlideInLocation;
                }

                if (leftOrRightSpace < 1)
                {
                    bottomButton.Width = 0;
                    Logger.LogTrace(() => $"AdjustBottomButtonPosition End Time:{DateTime.Now:hh:mm:ss:ffffff}",null);
                    return;
                }

                bottomButton.Width = Math.Min(200, leftOrRightSpace * .8);

                if (bottomButton.Width <= 200)
                {
                    MoveButtonLeftOrRight(bottomButton, rootElementWidth, buttonCenter, originalLocation.X, maxX, minX);
                    Logger.LogTrace(() => $"AdjustBottomButtonPosition to Right End Time:{DateTime.Now:hh:mm:ss:ffffff}",null);
                }
            }
            else
            {
                bottomButton.Margin = new Thickness(0);
            }

            Logger.LogTrace(() => $"AdjustBottomButtonPosition End Time:{DateTime.Now:hh:mm:ss:ffffff}",null);
        }

        private static void MoveButtonLeftOrRight(Button button, double rootElementWidth, double buttonCenter, double oldX, double maxX, double minX)
        {
            //There is space between ACF element edges to the EllelixChart - so if item is on first half of EllelixChart, move it left, otherwise move it right.
            if (buttonCenter < rootElementWidth / 2)
            {
                // The button is horizontally centered, so a left margin moves it by half its size.
                // Doubling the distance beyond minX shifts it by about the full distance.
                double offset = (oldX - minX) * 2;  // To make back and forth traveling nicer.
                button.Margin = new Thickness(button.Margin.Left - offset - 1, 0, 0, 0); // Move left
            }
            else
            {
                double offset = (maxX - oldX) * 2 /* to make back and forth traveling nicer */;
                button.Margin = new Thickness(button.Margin.Left + offset + 1, 0, 0, 0); // Move right
            }
        }

        /// <summary>
        /// A center exactly on the midline counts as the right half and returns false.
        /// </summary>
        private static bool SlideButtonLeftOrRightSpaceAvailable(double rootElementWidth, double buttonCenter)
        {
            //There is space between ACF element edges to the EllelixChart, try the left space
            if (buttonCenter < rootElementWidth / 2) //in left half
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        private void SetNavigationButtonOpacity()
        {
            // With auto-hide on, only the button nearest the pointer gets full opacity.
            if (!autoHideNavButtons)
            {
                // Do not reduce Navigation Button opacity to keep them visible
                return;
            }
            // A result of -1 means no button is visible, and then every button gets the minimum
            // opacity.
            int closestButtonIndex = FindButtonCloserToMouse();
            // The count of 4 matches the navButtons array built in the constructor. Indices are 0
            // left, 1 right, 2 top and 3 bottom.
            for (int i = 0; i < 4; i++)
            {
                navButtons[i].Opacity = i == closestButtonIndex ?
                    NavigationButtonsOpacityMax : NavigationButtonsOpacityMin;
            }
        }

        // Return closest button's index; -1 if no buttons.
        private int FindButtonCloserToMouse()
        {
            Point mousePosition = Mouse.GetPosition(navButtonContainer);
            int closestButton = -1;
            double closeDistance = double.MaxValue;

            for (int i = 0; i < 4; i++)
            {
                if (navButtons[i].IsVisible)
                {
                    // Distance is measured to the offset that GetOffset reports for the button
                    // relative to its visual parent, which is the button's corner, not its center.
                    Vector offset = VisualTreeHelper.GetOffset(navButtons[i]);
                    double distance = Math.Sqrt(Math.Pow(mousePosition.X - offset.X, 2) + Math.Pow(mousePosition.Y - offset.Y, 2));
                    if (distance < closeDistance)
                    {
                        closestButton = i;
                        closeDistance = distance;
                    }
                }
            }

            return closestButton;
        }

        private void AutoHideTimer_Tick(object sender, EventArgs e)
        {
            // The skip flag is used up by a single tick. The tick after it hides normally.
            if (skipNextAutoHideTimerEvent)
            {
                skipNextAutoHideTimerEvent = false;
                return;
            }

            // While the pointer is over any button, the tick does nothing and the timer keeps
            // running, so the check repeats every 3 seconds.
            if (IsMouseOnButton()) { return; }

            HideNavigationButtons();
        }

        private void StartAutoHideTimer()
        {
            // The timer is created and started on first use. Later calls only restart it if it is
            // stopped.
            if (autoHideTimer == null)
            {
                autoHideTimer = new DispatcherTimer();
                autoHideTimer.Interval = TimeSpan.FromSeconds(3);
                autoHideTimer.Tick += AutoHideTimer_Tick;
                autoHideTimer.Start();
                return;
            }

            if (!autoHideTimer.IsEnabled)
            {
                autoHideTimer.Start();
            }
        }

        private void StopAutoHideTimer()
        {
            // Stopping keeps the timer and its Tick handler for reuse.
            if (autoHideTimer != null && autoHideTimer.IsEnabled)
            {
                autoHideTimer.Stop();
            }
        }

        private void DisposeAutoHideTimer()
        {
            if (autoHideTimer != null)
            {
                autoHideTimer.Stop();
                autoHideTimer.Tick -= AutoHideTimer_Tick;
                // After this, the next StartAutoHideTimer call creates a new timer.
                autoHideTimer = null;
            }
        }

        private bool IsMouseOnButton()
        {
            return rightButton.IsMouseOver ||
                    topButton.IsMouseOver ||
                    bottomButton.IsMouseOver ||
                    leftButton.IsMouseOver;
        }

        #endregion Private Methods

        #region IDisposable Members

        public void Dispose()
        {
            Dispose(true);
            // After an explicit Dispose the finalizer does not run, so LogDispose is written only
            // for instances that were never disposed.
            System.GC.SuppressFinalize(this);
        }

        private void Dispose(bool disposing)
        {
            if (disposing)
            {
                DisposeAutoHideTimer();
            }
        }

        #endregion

        #region Private constants
        /// <summary>
        /// Lock object.
        /// </summary>
        private static object lockObject = new object();

        // Opacity min and max for Navigation Buttons
        private const double NavigationButtonsOpacityMin = 0.4;
        private const double NavigationButtonsOpacityMax = 1.0;

        // Slide in pane tab thickness, VSTO has 15.
        private const double SlideInPaneTabThickness = 16;

        // Slide in pane tab length/root length ratio
        private const double SlideInPaneTabRatio = 0.1;
        // Slide in pane tab min length
        private const double MinSlideInPaneTabLength = 50;
        #endregion Private constants

        #region Private fields
        private readonly DisplayHierarchyViewModel displayHierarchyViewModel;
        private readonly Client.Application.View.Display display;

        // Timer to hide navigation buttons automatically
        private bool autoHideNavButtons;
        private DispatcherTimer autoHideTimer;
        private Button[] navButtons;

        // This flag is to skip next Tick event
        // It is used when Mouse Enter occurs and then fires Tick event
        // Don't want to close the buttons immediately in this situation
        private bool skipNextAutoHideTimerEvent;
        #endregion
    }
}
