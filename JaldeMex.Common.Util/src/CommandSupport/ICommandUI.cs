namespace ElleLix.Visualization.CommandSupport
{
    /// <summary>
    /// How a command shows in a menu.
    /// </summary>
    public interface ICommandUI
    {
        string Label { get; }
    }
}
