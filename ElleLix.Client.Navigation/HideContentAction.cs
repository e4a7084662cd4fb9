using System.Collections.Generic;

namespace ElleLix.Client.Navigation.Action
{
    /// <summary>
    /// A navigation action that clears a pane, or some contents of a multi-content pane.
    /// </summary>
    public abstract class HideContentAction : NavigationAction
    {
        /// <summary>
        /// Gets or sets the names of the contents to clear from a multi-content pane; none clears the whole pane.
        /// </summary>
        public IList<string> MultiContentNames { get; set; }
    }
}
