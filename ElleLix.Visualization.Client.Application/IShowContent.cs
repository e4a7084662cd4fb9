using System.Collections.Generic;
using ElleLix.Client.ViewApp.CommonTypes;

namespace ElleLix.Visualization.Client.Application
{
    /// <summary>
    /// The application's service that shows contents in the panes of its layouts and clears them.
    /// </summary>
    public interface IShowContent
    {
        /// <summary>
        /// Shows the content the parameters name in their pane; throws <see cref="ShowContentException"/> when it cannot.
        /// </summary>
        void ShowInPane(ShowInPaneParameters parameters, bool useOneDispatcherCall, Content content);

        /// <summary>
        /// Clears the named contents of a multi-content pane.
        /// </summary>
        void ClearPane(string layoutId, string paneName, IEnumerable<string> contentNames, string panePath, bool clearContent);

        /// <summary>
        /// Clears a pane.
        /// </summary>
        void ClearPane(string layoutId, string paneName, bool clearContent, string panePath);
    }
}
