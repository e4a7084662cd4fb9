// Stand-in for the data bus security SDK's client of the local authentication service. There is no user
// directory here, so it authenticates no one.
namespace ElleLixServices
{
    using System;
    using System.Collections.ObjectModel;
    using System.Security.Authentication;
    using System.Security.Cryptography.X509Certificates;
    using ElleLixServices.Contract;

    public class CredentialAuthenticationManager
    {
        private readonly string authenticationService;

        public CredentialAuthenticationManager(string authenticationService, Collection<Uri> remoteServices, X509Certificate2 clientCertificate)
        {
            this.authenticationService = authenticationService;
        }

        /// <summary>
        /// Always refuses: throws <see cref="AuthenticationException"/>.
        /// </summary>
        public UserToken AuthenticateUser(string userName, string password)
        {
            throw new AuthenticationException(string.Format("'{0}' could not be authenticated by {1}.", userName, this.authenticationService));
        }
    }
}
