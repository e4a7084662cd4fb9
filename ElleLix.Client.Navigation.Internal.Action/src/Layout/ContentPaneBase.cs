namespace ElleLix.Visualization.Layout.Model
{
    /// <summary>
    /// A pane of a layout.
    /// </summary>
    public class ContentPaneBase
    {
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets what holds the pane: its layout, or an item of a multi-content pane.
        /// </summary>
        public object Parent { get; set; }

        /// <summary>
        /// Gets or sets the layout the pane belongs to.
        /// </summary>
        public Layout Layout { get; set; }
    }
}
