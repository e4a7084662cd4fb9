namespace ElleLix.Visualization.Graphics.SecurityProxyLib
{
    using System.Diagnostics.CodeAnalysis;
    using ElleLix.Visualization.Graphics.MAContractsLib;
    using ElleLix.Visualization.Graphics.MAContractsLib.Contracts.ServicesContracts;

    /// <summary>
    /// A class that contains user information.
    /// </summary>
    internal class ModelUserInfo
    {
        /// <summary>
        /// Holds the token while Info is null, and is copied onto any UserInfo assigned later, so a
        /// token set first is not lost.
        /// </summary>
        private string localToken;

        /// <summary>
        /// User SID.
        /// </summary>
        internal string UserSid { get; set; }

        /// <summary>
        /// A list of user group SIDs.
        /// </summary>
        internal string[] UserGroupsSid { get; set; }

        /// <summary>
        /// display name
        /// </summary>
        internal string DisplayName { get; set; }

        /// <summary>
        /// Locker
        /// </summary>
        private object locker = new object();

        /// <summary>
        /// Backed field for Info.
        /// </summary>
        private UserInfo info;

        /// <summary>
        /// Gets the object used to synchronize updates of this user information.
        /// </summary>
        internal object Lock
        {
            get
            {
                return this.locker;
            }
        }

        /// <summary>
        /// Gets or sets the token that identifies the user.
        /// </summary>
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal string Token
        {
            get
            {
                // Once Info is set, its Token is read, so a value written directly to Info takes
                // precedence over localToken.
                if (this.info == null)
                {
                    return this.localToken;
                }
                else
                {
                    return this.info.Token;
                }
            }

            set
            {
                this.localToken = value;
                if (this.info != null)
                {
                    this.info.Token = value;
                }
            }
        }

        /// <summary>
        /// User info that holds user token.
        /// </summary>
        internal UserInfo Info
        {
            get
            {
                return this.info;
            }

            set
            {
                this.info = value;
                // Assigning Info overwrites its Token with the stored one, which is null if no
                // token was set yet.
                this.info.Token = this.localToken;
            }
        }
    }
}
