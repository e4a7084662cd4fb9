namespace ElleLix.RuntimeData.ASBRuntimeDataContracts
{
    using System.Collections.Generic;
    using System.Runtime.InteropServices;
    using ElleLix.RuntimeData.RuntimeDataContracts;
    using ElleLix.Security;

    /// <summary>
    /// The application's user authentication service, which the host hands out: the logged-on user
    /// and the credentials configured for the application.
    /// </summary>
    public interface IUserAuthentication
    {
        UserToken CurrentLoggedOnUserToken { get; }

        SafeHandle CurrentImpersonationToken { get; }

        ISsoTokenInfo CurrentSsoToken { get; }

        IDictionary<string, string> GetNamedCredentials(string credentialName);

        /// <summary>
        /// Makes <paramref name="token"/> the logged-on user's token; <paramref name="reason"/> says why, for the log.
        /// </summary>
        void UpdateCurrentLoggedOnUserToken(string reason, UserToken token);
    }
}
