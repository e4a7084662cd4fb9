namespace ElleLix.Visualization.CommandSupport
{
    /// <summary>
    /// A menu that is still being built when it is shown.
    /// </summary>
    public interface IAsyncMenu
    {
    }
}
