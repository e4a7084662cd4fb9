using System;
using System.Windows;

namespace ElleLix.Visualization.Client.Common
{
    /// <summary>
    /// The window of a slide-in pane, which slides in and out.
    /// </summary>
    public class SlideInWindow : Window
    {
        private SlideInState slideInState;

        public event EventHandler SlideInStateChanged;

        /// <summary>Gets or sets whether the pane is slid in; a change raises SlideInStateChanged.</summary>
        public SlideInState SlideInState
        {
            get
            {
                return this.slideInState;
            }

            set
            {
                if (this.slideInState != value)
                {
                    this.slideInState = value;
                    this.SlideInStateChanged?.Invoke(this, EventArgs.Empty);
                }
            }
        }
    }
}
