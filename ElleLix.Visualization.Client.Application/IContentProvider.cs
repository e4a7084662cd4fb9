using ElleLix.Client.CommonTypes;

namespace ElleLix.Visualization.Client.Application
{
    /// <summary>
    /// Gives the controller of the content that a navigation action shows.
    /// </summary>
    public interface IContentProvider
    {
        IContentController GetContentController(INavigationActionContext action);
    }
}
