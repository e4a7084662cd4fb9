using System.Collections.Generic;

namespace ElleLix.Visualization.Client.Application
{
    /// <summary>
    /// The application's service that finds the contents with which to fill the panes of a shown layout.
    /// </summary>
    public interface INavigationClientExtension
    {
        IEnumerable<ScreenContentInfo> GetContentInfoForLayoutAutoFill(
            string layoutAlias,
            string panePath,
            string owningObject,
            ContentInfo layoutContentInfo,
            bool isNavigationAutoFill);
    }
}
