namespace ElleLix.Visualization.Client.Application
{
    /// <summary>
    /// Reads and loads the properties of a content that a navigation action shows.
    /// </summary>
    public interface IContentController
    {
        object GetContentProperties(bool isReadOnly);

        object GetContentProperties();

        void LoadContent(object content);
    }
}
