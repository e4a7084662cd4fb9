namespace ElleLix.Client.HostContracts
{
    /// <summary>
    /// The host's log-on operations of the user a display runs for.
    /// </summary>
    public interface IUserLogOnOperations
    {
    }
}
