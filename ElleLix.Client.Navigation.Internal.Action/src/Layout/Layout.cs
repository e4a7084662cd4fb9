namespace ElleLix.Visualization.Layout.Model
{
    /// <summary>
    /// A layout of panes, itself shown in a pane of another layout or on a screen.
    /// </summary>
    public class Layout : IContentPaneContent
    {
        /// <summary>
        /// Gets or sets the name the application knows the layout by.
        /// </summary>
        public string Alias { get; set; }

        /// <summary>
        /// Gets or sets the pane the layout is shown in; null for a layout on a screen.
        /// </summary>
        public ContentPaneBase HostPane { get; set; }

        /// <summary>
        /// Gets or sets what the layout was designed to show.
        /// </summary>
        public object LayoutContentInfo { get; set; }
    }
}
