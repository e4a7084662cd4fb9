namespace ElleLix.Visualization.Services.AutoLogOff
{
    /// <summary>
    /// The host's auto logoff service, which logs the user off after a time without activity in the windows it monitors.
    /// </summary>
    public interface IAutoLogOffService
    {
        void RegisterWindowToMonitorUserActivity(IUserActivity window);

        void UnregisterWindowToMonitorUserActivity(IUserActivity window);
    }
}
