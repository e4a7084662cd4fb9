namespace ElleLix.Security
{
    /// <summary>
    /// The logon and logoff of the application's user authentication service.
    /// </summary>
    public interface IUserLogOnOperations
    {
        void ShowLogOnDialog();

        void Logout();
    }
}
