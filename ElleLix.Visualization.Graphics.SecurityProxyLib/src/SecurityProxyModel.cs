namespace ElleLix.Visualization.Graphics.SecurityProxyLib
{
    using System;
    using System.Collections.Concurrent;
    using System.Diagnostics.CodeAnalysis;
    using System.Threading.Tasks;
    using ElleLix.Visualization.Graphics.MAContractsLib;
    using ElleLix.Visualization.Graphics.MAContractsLib.Contracts.ServicesContracts;

    /// <summary>
    /// The core implementation of the security proxty service.
    /// </summary>
    public class SecurityProxyModel : ISecurityProxy, IContract, IDisposable
    {
        #region Fields

        /// <summary>
        /// To detect redundant calls.
        /// </summary>
        private bool disposedValue;
        #endregion

        /// <summary>
        /// Dispose the trigger.
        /// </summary>
        /// <param name="disposing">The value to specific whether the trigger should dispose.</param>
        protected virtual void Dispose(bool disposing)
        {
            // No resources are held. Disposing only sets the flag, so repeated calls have no
            // further effect.
            if (!this.disposedValue)
            {
                this.disposedValue = true;
            }
        }

        /// <summary>
        /// Finalizes an instance of the <see cref="SecurityProxyModel"/> class.
        /// </summary>
        ~SecurityProxyModel()
        {
            // Do not change this code. Put cleanup code in Dispose(bool disposing) above.
            this.Dispose(false);
        }

        /// <summary>
        /// Disposes the SecurityProxyModel.
        /// </summary>
        public void Dispose()
        {
            // Do not change this code. Put cleanup code in Dispose(bool disposing) above.
            this.Dispose(true);
            // Stops the finalizer from running after an explicit Dispose.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Gets the information of a user specified by the token.
        /// </summary>
        /// <param name="token">Token that identifies the user.</param>
        /// <returns>Information of current user.</returns>
        public UserInfo GetUserInfo(string token)
        {
            // A token that is not a valid int returns null instead of throwing. For example, "123"
            // resolves but "abc" does not. Tokens can be negative, and both formatting and parsing
            // use the current culture.
            if (int.TryParse(token, out int parsedToken))
            {
                // Refreshes the access level from InTouch before returning.
                return InTouchSecurityManager.DefaultManager.GetUserInfo(parsedToken, false);
            }

            return null;
        }

        /// <summary>
        /// Gets current user log on information.
        /// </summary>
        /// <param name="token">Token that identifies the user.</param>
        /// <returns>current user log on information. Null if the user is not login.</returns>
        public UserInfo GetUserLogOnInfo(string token)
        {
            if (int.TryParse(token, out int parsedToken))
            {
                // Returns the cached info only, with no refresh.
                return InTouchSecurityManager.DefaultManager.GetUserInfo(parsedToken, true);
            }

            return null;
        }

        /// <summary>
        /// Gets the token for a user specified by the username and domain name.
        /// </summary>
        /// <param name="userName">The username to get token for.</param>
        /// <param name="domainName">The domain name. Can be null or empty.</param>
        /// <param name="password">The password with which the user can log in.</param>
        /// <returns>A token that identifies the user.</returns>
        public string GetUserToken(
            string userName, string domainName = null, string password = null)
        {
            // The refresh runs in the background. The token is already available, since it is
            // assigned when the entry is created.
            UserInfo info = InTouchSecurityManager.DefaultManager.GetUserInfo(true, userName, domainName, password);

            return info.Token;
        }

        /// <summary>
        /// Gets the token along with information for a user specified by the username and domain name.
        /// </summary>
        /// <param name="userName">The username to get token for.</param>
        /// <param name="domainName">The domain name. Can be null or empty.</param>
        /// <param name="password">The password with which the user can log in.</param>
        /// <returns>A token that identifies the user along with information.</returns>
        public UserInfo GetUserTokenAndInfo(
            string userName, string domainName = null, string password = null)
        {
            // Waits for the refresh, so the returned access level is current.
            return InTouchSecurityManager.DefaultManager.GetUserInfo(false, userName, domainName, password);
        }

        /// <summary>
        /// Gets the information of a user specified by the token asynchronously.
        /// </summary>
        /// <param name="token">Token that identifies the user.</param>
        /// <returns>Information of current user.</returns>
        public Task<UserInfo> GetUserInfoAsync(string token)
        {
            // Runs the synchronous path on the thread pool. The directory and native calls still
            // block a pool thread.
            return Task.Run(() =>
            {
                return GetUserInfo(token);
            });
        }

        /// <summary>
        /// Gets the token for a user specified by the username and domain name asynchronously.
        /// </summary>
        /// <param name="userName">The username to get token for.</param>
        /// <param name="domainName">The domain name. Can be null or empty.</param>
        /// <param name="password">The password with which the user can log in.</param>
        /// <returns>A token that identifies the user.</returns>
        public Task<string> GetUserTokenAsync(
            string userName, string domainName = null, string password = null)
        {
            return Task.Run(() =>
            {
                return GetUserToken(userName, domainName, password);
            });
        }

        /// <summary>
        /// Gets the token along with information for a user specified by the username and domain name asynchronously.
        /// </summary>
        /// <param name="userName">The username to get token for.</param>
        /// <param name="domainName">The domain name. Can be null or empty.</param>
        /// <param name="password">The password with which the user can log in.</param>
        /// <returns>A token that identifies the user along with information.</returns>
        public Task<UserInfo> GetUserTokenAndInfoAsync(
            string userName, string domainName = null, string password = null)
        {
            return Task.Run(() =>
            {
                return GetUserTokenAndInfo(userName, domainName, password);
            });
        }
    }
}
