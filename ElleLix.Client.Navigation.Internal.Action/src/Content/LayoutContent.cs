using ElleLix.Visualization.Layout.Model;
using ElleLix.Visualization.Layout.ViewModel;

namespace ElleLix.Client.ViewApp.CommonTypes
{
    /// <summary>
    /// A layout shown in a pane, whose own panes the action that shows it fills.
    /// </summary>
    public class LayoutContent : Content
    {
        /// <summary>
        /// Gets or sets the layout once it is shown.
        /// </summary>
        public object Layout { get; set; }

        /// <summary>
        /// Gets or sets what holds the shown layout.
        /// </summary>
        public ILayoutContainer LayoutContainer { get; set; }

        /// <summary>
        /// Gets or sets what fills the layout's panes.
        /// </summary>
        public IAutoFillContent AutoFillContent { get; set; }
    }
}
