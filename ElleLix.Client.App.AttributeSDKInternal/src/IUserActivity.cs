namespace ElleLix.Visualization.Services.AutoLogOff
{
    /// <summary>
    /// A window whose user activity keeps the user logged on.
    /// </summary>
    public interface IUserActivity
    {
    }
}
