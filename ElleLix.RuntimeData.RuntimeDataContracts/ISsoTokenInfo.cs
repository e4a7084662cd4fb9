namespace ElleLix.Security
{
    /// <summary>
    /// The single sign-on token of the logged-on user.
    /// </summary>
    public interface ISsoTokenInfo
    {
    }
}
