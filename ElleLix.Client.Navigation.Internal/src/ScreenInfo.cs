using ElleLix.Client.Navigation.Action;

namespace ElleLix.Visualization.Client.Common
{
    /// <summary>
    /// A pane of a screen and the navigation action that fills it.
    /// </summary>
    public class ScreenInfo
    {
        public ScreenInfo(string screenName, string paneName, NavigationAction action)
        {
            this.ScreenName = screenName;
            this.PaneName = paneName;
            this.Action = action;
        }

        public string ScreenName { get; }

        public string PaneName { get; }

        public NavigationAction Action { get; }
    }
}
