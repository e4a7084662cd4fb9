using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using ElleLix.RuntimeData.ASBRuntimeDataContracts;
using ElleLix.RuntimeData.RuntimeDataContracts;
using ElleLix.Security;

namespace RuntimeData.Tests
{
    /// <summary>
    /// The host's part: the services it resolves for the data connections, here its user authentication with no user logged on.
    /// </summary>
    class TestHost : IServiceProvider, IUserAuthentication
    {
        public UserToken CurrentLoggedOnUserToken { get; set; }

        public SafeHandle CurrentImpersonationToken => null;

        public ISsoTokenInfo CurrentSsoToken => null;

        public IDictionary<string, string> GetNamedCredentials(string credentialName) => new Dictionary<string, string>();

        public void UpdateCurrentLoggedOnUserToken(string reason, UserToken token) => this.CurrentLoggedOnUserToken = token;

        public object GetService(Type serviceType) => serviceType.IsInstanceOfType(this) ? this : null;
    }
}
