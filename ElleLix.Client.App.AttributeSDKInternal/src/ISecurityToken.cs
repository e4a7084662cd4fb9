namespace ElleLix.Security
{
    /// <summary>
    /// The security token of an authenticated user.
    /// </summary>
    public interface ISecurityToken
    {
        /// <summary>
        /// The user's access level.
        /// </summary>
        int GetAccessToken();
    }
}
