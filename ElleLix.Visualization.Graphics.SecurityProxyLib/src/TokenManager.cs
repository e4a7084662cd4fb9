namespace ElleLix.Visualization.Graphics.SecurityProxyLib
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using System.Globalization;
    using ElleLix.Visualization.Graphics.MAContractsLib;

    /// <summary>
    /// This class mananges tokens for model user info.
    /// </summary>
    internal class TokenManager
    {
        #region Members

        /// <summary>
        /// Instance of this manager.
        /// </summary>
        private static TokenManager manager;

        /// <summary>
        /// Lock to get manager instance. 
        /// </summary>
        private static object managerLock = new object();

        /// <summary>
        /// mapping the tokens with user info.
        /// </summary>
        private Dictionary<int, ModelUserInfo> mapping = new Dictionary<int, ModelUserInfo>();

        /// <summary>
        /// lock for mapping.
        /// </summary>
        private object mappingLock = new object();

        #endregion

        #region properties

        /// <summary>
        /// Gets instance of this manager.
        /// </summary>
        public static TokenManager DefaultManager
        {
            get
            {
                // The lock guarantees a single instance even when threads race on first access.
                lock (managerLock)
                {
                    if (manager == null)
                    {
                        manager = new TokenManager();
                    }
                }

                return manager;
            }
        }
        #endregion

        /// <summary>
        /// Gets the information of specified user.
        /// </summary>
        /// <param name="token">will get information baseed on this token.</param>
        /// <returns>User information.</returns>
        internal ModelUserInfo GetUserInfo(int token)
        {
            lock (this.mappingLock)
            {
                if (this.mapping.ContainsKey(token))
                {
                    return this.mapping[token];
                }
            }

            return null;
        }

        /// <summary>
        /// Try to get current input condition, if no match, will return null.
        /// </summary>
        /// <param name="isMatchCondition">to match a condtion in Mapping.</param>
        /// <returns>Matched user information.</returns>
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal ModelUserInfo TryGetUserInfo(Func<ModelUserInfo, bool> isMatchCondition)
        {
            lock (this.mappingLock)
            {
                // A null match test returns null without scanning.
                if (isMatchCondition == null)
                {
                    return null;
                }

                foreach (var key in this.mapping.Keys)
                {
                    try
                    {
                        var info = this.mapping[key];
                        if (info != null && isMatchCondition(info))
                        {
                            // An entry with no token takes its dictionary key, formatted with the
                            // current culture.
                            info.Token = !string.IsNullOrEmpty(info.Token) ? info.Token : key.ToString(CultureInfo.CurrentCulture);
                            return info;
                        }
                    }
                    catch
                    {
                        // Do nothing
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Update user information specified by token.
        /// </summary>
        /// <param name="token">User token.</param>
        /// <param name="onUpdateInfo">Action to update user info.</param>
        /// <returns>true if user info can be updated, false otherwise.</returns>
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal bool UpdateUserInfo(int token, Action<ModelUserInfo> onUpdateInfo)
        {
            ModelUserInfo info = null;
            lock (this.mappingLock)
            {
                if (this.mapping.ContainsKey(token))
                {
                    info = this.mapping[token];
                }
            }

            // The update action runs outside the map lock. Callers that need exclusion must take
            // ModelUserInfo.Lock themselves.
            if (info != null && onUpdateInfo != null)
            {
                onUpdateInfo(info);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Check existing condition, if can not find a match, then create new instance and return.
        /// </summary>
        /// <param name="isMatchCondition">to match a condtion in Mapping.</param>
        /// <param name="onCreateNewInfo">action to create new instance.</param>
        /// <returns>Either the matched instance or the new created one.</returns>
        internal ModelUserInfo GetOrAddUserInfo(Func<ModelUserInfo, bool> isMatchCondition, Func<ModelUserInfo> onCreateNewInfo)
        {
            // Search and insert happen under one lock, so two concurrent callers for the same user
            // cannot both create an entry. A match test that throws is skipped for that entry.
            lock (this.mappingLock)
            {
                if (isMatchCondition != null)
                {
                    foreach (var key in this.mapping.Keys)
                    {
                        try
                        {
                            ModelUserInfo info = this.mapping[key];
                            if (info != null && isMatchCondition(info))
                            {
                                return info;
                            }
                        }
                        catch
                        {
                            // Do nothing
                        }
                    }
                }

                int token = GenerateNewToken();
                ModelUserInfo newInfo = onCreateNewInfo();

                // The token is formatted with the current culture, matching how SecurityProxyModel
                // parses it.
                newInfo.Token = token.ToString(CultureInfo.CurrentCulture);
                if (!this.mapping.ContainsKey(token))
                {
                    this.mapping.Add(token, newInfo);
                    return newInfo;
                }

                return this.mapping[token];
            }
        }

        /// <summary>
        /// Generate a new token.
        /// </summary>
        /// <returns>The token generated.</returns>
        private static int GenerateNewToken()
        {
            // A GUID's hash code can be any int, including negative values, so tokens are not
            // sequential.
            return Guid.NewGuid().GetHashCode();
        }
    }
}
