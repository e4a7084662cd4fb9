namespace ElleLix.Visualization.GraphicLibraryPublic
{
    /// <summary>
    /// The subscription of a client control's expressions, which tells the quality of their data.
    /// </summary>
    public interface IExpressionSubscription
    {
    }
}
