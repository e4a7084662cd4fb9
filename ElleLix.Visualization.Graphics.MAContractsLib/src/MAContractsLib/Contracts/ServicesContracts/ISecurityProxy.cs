using System;

namespace ElleLix.Visualization.Graphics.MAContractsLib.Contracts.ServicesContracts
{
    /// <summary>
    /// The security service: maps users to tokens and tokens to user information.
    /// </summary>
    public interface ISecurityProxy : IContract, IDisposable
    {
        UserInfo GetUserInfo(string token);

        UserInfo GetUserLogOnInfo(string token);

        string GetUserToken(string userName, string domainName = null, string password = null);

        UserInfo GetUserTokenAndInfo(string userName, string domainName = null, string password = null);
    }
}
