namespace ElleLix.Visualization.Client.Application
{
    /// <summary>
    /// The view application's service that shows content in the panes of its layouts.
    /// </summary>
    public interface IShowContent
    {
    }
}
