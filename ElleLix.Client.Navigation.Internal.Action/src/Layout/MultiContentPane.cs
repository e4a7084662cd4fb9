namespace ElleLix.Visualization.Layout.Model
{
    /// <summary>
    /// A pane that shows several contents, one item each.
    /// </summary>
    public class MultiContentPane : ContentPaneBase
    {
        /// <summary>
        /// Gets or sets what controls the pane's items.
        /// </summary>
        public object Controller { get; set; }
    }
}
