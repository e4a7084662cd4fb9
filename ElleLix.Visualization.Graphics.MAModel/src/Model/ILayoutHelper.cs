namespace ElleLix.Visualization.Graphics.Model
{
    /// <summary>
    /// Shows and closes the displays of a layout for the graphics it hosts.
    /// </summary>
    public interface ILayoutHelper
    {
        void CloseDisplay(string displayName);
    }
}
