using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;

namespace JaldeMex.Common.Util
{
    /// <summary>
    /// Provides auto-scroll functionality for <see cref="ScrollViewer"/>.
    /// </summary>
    /// <remarks>
    /// This can be useful when you're dragging things around.
    /// </remarks>
    public class AutoScroll
    {
        private readonly ScrollViewer scrollViewer;
        /// <summary>
        /// Cleared after a scroll and set again once the pause ends.
        /// </summary>
        private bool canScroll = true;

        /// <summary>
        /// Initializes a new instance of the <see cref="AutoScroll"/> class.
        /// </summary>
        /// <param name="scrollViewer">The <see cref="ScrollViewer"/> you want to auto-scroll.</param>
        public AutoScroll(ScrollViewer scrollViewer)
        {
            ThrowHelper.ThrowIfArgumentNull(scrollViewer, "scrollViewer");

            this.scrollViewer = scrollViewer;
            // Default band of 20 units from each edge.
            ScrollTolerance = 20;
        }

        /// <summary>
        /// Gets or sets the scroll tolerance.
        /// </summary>
        /// <value>The scroll tolerance.</value>
        /// <remarks>
        /// The scroll tolerance area is the area towards the edges of the <see cref="ScrollViewer"/>
        /// that we should look for.
        /// </remarks>
        public double ScrollTolerance { get; set; }

        /// <summary>
        /// Auto-scroll logic for the mouse-move event.
        /// </summary>
        /// <param name="cursorLocation">The cursor location.</param>
        public void MouseMove(Point cursorLocation)
        {
            // Moves during the pause after a scroll are ignored, which caps the scroll speed.
            if (!canScroll)
            {
                return;
            }

            bool needsToScroll = false;

            // Only a visible scroll bar scrolls; a hidden or collapsed one leaves that axis alone.
            // cursorLocation must be relative to the ScrollViewer.
            if (scrollViewer.ComputedVerticalScrollBarVisibility == Visibility.Visible)
            {
                if ((scrollViewer.ViewportHeight - cursorLocation.Y) < ScrollTolerance)
                {
                    scrollViewer.LineDown();

                    // Closer than half the band scrolls twice. Example: tolerance 20 and viewport
                    // height 300: Y 285 is 15 from the edge, one line; Y 295 is 5 away, two lines.
                    if ((scrollViewer.ViewportHeight - cursorLocation.Y) < (ScrollTolerance / 2))
                    {
                        scrollViewer.LineDown();
                    }

                    needsToScroll = true;
                }
                else if (cursorLocation.Y < ScrollTolerance)
                {
                    scrollViewer.LineUp();

                    if (cursorLocation.Y < (ScrollTolerance / 2))
                    {
                        scrollViewer.LineUp();
                    }

                    needsToScroll = true;
                }
            }

            // Checked independently of the vertical axis, so a corner scrolls both ways.
            if (scrollViewer.ComputedHorizontalScrollBarVisibility == Visibility.Visible)
            {
                if ((scrollViewer.ViewportWidth - cursorLocation.X) < ScrollTolerance)
                {
                    scrollViewer.LineRight();

                    if ((scrollViewer.ViewportWidth - cursorLocation.X) < (ScrollTolerance / 2))
                    {
                        scrollViewer.LineRight();
                    }

                    needsToScroll = true;
                }
                else if (cursorLocation.X < ScrollTolerance)
                {
                    scrollViewer.LineLeft();

                    if (cursorLocation.X < (ScrollTolerance / 2))
                    {
                        scrollViewer.LineLeft();
                    }

                    needsToScroll = true;
                }
            }

            if (needsToScroll)
            {
                canScroll = false;
                // The 150 ms pause ends on the UI thread, where canScroll is read.
                Task.Delay(TimeSpan.FromMilliseconds(150)).ContinueWithOnUI(t => canScroll = true);
            }
        }
    }
}
