namespace ElleLix.Visualization.Graphics.MAModel
{
    /// <summary>
    /// Container for layouts and screens: it loads, starts and stops nothing, as the application
    /// instance container does.
    /// </summary>
    public class ScreenContainer : AppInstanceContainer
    {
    }
}
