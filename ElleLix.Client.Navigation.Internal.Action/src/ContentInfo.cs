namespace ElleLix.Visualization.Client.Application
{
    /// <summary>
    /// What a layout was designed to show, as the navigation client reads it to fill the layout's panes.
    /// </summary>
    public class ContentInfo
    {
    }
}
