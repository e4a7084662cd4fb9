/*
 * Resolves a user's access level by matching the user's security identifiers against native
 * authentication history records. GetUserInfo either looks up an entry by numeric token or finds
 * or creates one by user and domain, caching it in a case-insensitive name map and in
 * TokenManager. The refresh then runs under the entry's own lock. It gathers the user SID, display
 * name and group SIDs from the domain over LDAP and from this machine's WinNT directory, and
 * stores them on the entry. Once a user SID is stored, later refreshes reuse these values and only
 * recompute the access level. That level belongs to the first record matching a group SID, or
 * failing that the user SID, and is 0 otherwise.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.DirectoryServices;
using System.Linq;
using System.Runtime.InteropServices;
using System.Security.Principal;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

using ElleLix.Diagnostics;
using ElleLix.Visualization.Graphics.MAContractsLib;
using ElleLix.Visualization.Graphics.MAContractsLib.Contracts.ServicesContracts;

using StringComparer = System.StringComparer;

namespace ElleLix.Visualization.Graphics.SecurityProxyLib
{
    /// <summary>
    /// This class is used to get or refresh user access level from InTouch security.
    /// </summary>
    internal class InTouchSecurityManager : DisposeBase
    {
        #region Constructor

        /// <summary>
        /// Constructor.
        /// </summary>
        public InTouchSecurityManager()
        {
        }

        #endregion

        /// <summary>
        /// Disposes managed resources.
        /// </summary>
        protected override void DisposeManaged()
        {
            base.DisposeManaged();
        }

        /// <summary>
        /// Disposes unmanaged resources.
        /// </summary>
        protected override void DisposeUnmanaged()
        {
            base.DisposeUnmanaged();
        }

        /// <summary>
        /// Gets user information, refreshed from InTouch security if requested.
        /// </summary>
        /// <param name="token">token.</param>
        /// <param name="ignoreGetInfoFromInTouch">ignoreGetInfoFromInTouch.</param>
        /// <returns>User information with the access level obtained from InTouch security.</returns>
        public UserInfo GetUserInfo(int token, bool ignoreGetInfoFromInTouch)
        {
            // An unknown token yields null. The entry is shared with TokenManager, so the refresh
            // below is seen by every holder of the same token.
            ModelUserInfo info = TokenManager.DefaultManager.GetUserInfo(token);
            if (info == null)
            {
                return null;
            }

            // With the flag set, the cached Info is returned as it is, without native or directory
            // calls. SecurityProxyModel uses this for its log-on info call.
            if (!ignoreGetInfoFromInTouch)
            {
                // The per-entry lock serializes refreshes of one user, while different users can
                // refresh in parallel.
                lock (info.Lock)
                {
                    UpdateUserInfoFromInTouch(ref info, info.Info.UserName, info.Info.DomainName);
                }
            }

            return info.Info;
        }

        /// <summary>
        /// Finds or creates the entry for the user, then refreshes it inline when isAsync is false
        /// or on a thread-pool task when true. In the async case the returned Info can still hold
        /// earlier values, such as AccessLevel -1 for a new entry, because the refresh later writes
        /// into that same object.
        /// </summary>
        public UserInfo GetUserInfo(bool isAsync, string userName, string domainName = null, string password = null)
        {
            ModelUserInfo info = null;
            string key = GetKey(userName, domainName, password);
#pragma warning disable CA2000 // Dispose objects before losing scope
            // Lookup and insert happen under one lock, so two callers with the same key cannot
            // both add an entry; a duplicate Add would throw.
            lock (mappingLock)
#pragma warning restore CA2000 // Dispose objects before losing scope
            {
                if (mapping.ContainsKey(key))
                {
                    info = mapping[key];
                }
                else
                {
                    info = GetInfoInstanceFromTokenManager(userName, domainName, password);
                    mapping.Add(key, info);
                }
            }

            Action task = new Action(() =>
            {
                lock (info.Lock)
                {
                    UpdateUserInfoFromInTouch(ref info, userName, domainName, password);
                }
            });

            if (!isAsync)
            {
                task();
            }
            else
            {
                Task.Run(task);
            }

            return info.Info;
        }

        [SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters")]
        [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
        private string GetKey(string userName, string domainName = null, string password = null)
        {
            // Only domain and user form the key, and a null domain becomes empty. So ("bob", null)
            // gives "\bob" and ("bob", "CORP") gives "CORP\bob". The map comparer ignores case, so
            // "CORP\Bob" shares that entry.
            return $"{domainName ?? string.Empty}\\{userName}";
        }

        [SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters")]
        [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
        private ModelUserInfo GetInfoInstanceFromTokenManager(
            string userName, string domainName = null, string password = null)
        {
            // TokenManager scans its entries for one whose Info matches user and domain ignoring
            // case, and otherwise adds the entry built below under a new token. A null domain
            // matches only a null domain, not an empty one. AccessLevel starts at -1 and the
            // display name at the user name until a refresh replaces them.
            return TokenManager.DefaultManager.GetOrAddUserInfo(
                i => i != null && i.Info != null
                && string.Equals(userName, i.Info.UserName, StringComparison.OrdinalIgnoreCase)
                && string.Equals(domainName, i.Info.DomainName, StringComparison.OrdinalIgnoreCase),
                () => new ModelUserInfo()
                {
                    Info = new UserInfo()
                    {
                        UserName = userName,
                        DomainName = domainName,
                        UserDisplayName = userName,
                        AccessLevel = -1,
                    },
                });
        }

        /// <summary>
        /// A null entry returns false untouched. The SID fields are written before the Info check,
        /// so they are cached even when Info is null.
        /// </summary>
        private bool UpdateUserInfoFromInTouch(
            ref ModelUserInfo outputInfo, string userName, string domainName = null, string password = null)
        {
            if (outputInfo == null)
            {
                return false;
            }

            string userDisplayName;
            string[] userGroupsSid;
            // Reuses SIDs already stored on the entry, so the directory is queried only until a
            // user SID has been found.
            string userSid = GetUserSid(outputInfo, out userDisplayName, out userGroupsSid, userName, domainName);

            outputInfo.UserSid = userSid;
            outputInfo.DisplayName = userDisplayName;
            outputInfo.UserGroupsSid = userGroupsSid;

            if (outputInfo.Info == null)
            {
                return false;
            }

            // Unlike the cached SIDs, the access level and group name are recomputed on every
            // refresh.
            outputInfo.Info.AccessLevel = GetInTouchAccessLevel(userSid, userGroupsSid);
            outputInfo.Info.GroupName = GetInTouchGroupName(userName, domainName, password);
            // Replaces the initial user name with the directory display name, which is null when
            // no display property was found.
            outputInfo.Info.UserDisplayName = outputInfo.DisplayName;

            return true;
        }

        private static string GetUserSid(
            ModelUserInfo info, out string displayName, out string[] groupSids, string userName, string domainName = null)
        {
            // A non-empty cached SID skips the lookup and returns the cached display name and
            // group SIDs with it.
            if (info != null && !string.IsNullOrEmpty(info.UserSid))
            {
                displayName = info.DisplayName;
                groupSids = info.UserGroupsSid;
                return info.UserSid;
            }

            Logger.LogEntry(() => $"Start GetUserSid({userName ?? "NULL"}, {domainName ?? "NULL"}).");

            string userSid = null;
            groupSids = null;
            displayName = null;
            // Any directory error is logged and swallowed. The method then returns what was
            // gathered before the failure, which may be a null SID.
            try
            {
                // Get remote user's groups.
                if (!string.IsNullOrEmpty(domainName)
                    && !string.Equals(domainName, System.Environment.MachineName, StringComparison.OrdinalIgnoreCase))
                {
                    // A domain other than this machine counts as remote. Its LDAP lookup supplies
                    // the user SID, display name and the user's domain group SIDs.
                    groupSids = GetRemoteGroups(out userSid, out displayName, userName, domainName);
                }

                // Get local groups include domain groups.
                // There are two cases:
                // 1) Local user: only local groups need to deal with.
                // 2) Domain user: domain groups and local groups need to deal with.
                // Will find out userSid and userDisplayName, if no remote groups obtained.

                string localUserSid = null;
                string localUserDisplayName = null;
#pragma warning disable CA1826 // Use property instead of Linq Enumerable method
                // GetLocalGroups receives the remote group SIDs, read before this assignment, so
                // it can match local groups that contain those domain groups. Local SIDs are
                // appended after remote ones, and a null side counts as empty.
                groupSids = (groupSids ?? new string[0])
                    .Concat(GetLocalGroups(out localUserSid, out localUserDisplayName, groupSids, userName, domainName) ?? new string[0])
                    .ToArray();
#pragma warning restore CA1826 // Use property instead of Linq Enumerable method

                // Remote values win. Local values fill in only what the domain lookup did not
                // provide, as for a purely local user.
                userSid = userSid ?? localUserSid;
                displayName = displayName ?? localUserDisplayName;
            }
            catch (Exception e)
            {
                e.LogToSmc("GetUserSid");
            }

            Logger.LogExit(() => $"Exit GetUserSid({userName ?? "NULL"}, {domainName ?? "NULL"}).");

            return userSid;
        }

        private static string[] GetLocalGroups(
            out string localUserSid, out string localUserDisplayName, string[] remoteGroupsSid, string userName, string domainName = null)
        {
            localUserSid = null;
            localUserDisplayName = null;
            var groupSids = new List<string>();

            // we sure that Machine name could be the output of Environment.MachineName.
            string localMachinePath = "WinNT://" + Environment.MachineName + ",computer";

            // Enumerates the children of this machine's WinNT provider object, which include local
            // users and groups.
            using (var localMachine = new DirectoryEntry(localMachinePath))
            {
                foreach (DirectoryEntry entry in localMachine.Children)
                {
                    // The first local user whose name matches ignoring case supplies the SID, the
                    // display name and the groups from its Groups call. The loop then stops, so
                    // children listed after that user are not checked by the group branch below.
                    if (string.Equals(entry.SchemaClassName, "User", StringComparison.OrdinalIgnoreCase)
                        && string.Equals(entry.Name, userName, StringComparison.OrdinalIgnoreCase))
                    {
                        GetUserSidAndDisplayName(entry, out localUserSid, out localUserDisplayName);

                        object userGroups = entry.Invoke("Groups");
                        foreach (object group in (System.Collections.IEnumerable)userGroups)
                        {
                            var groupEntry = new DirectoryEntry(group);
                            var sidBytes = (byte[])groupEntry.Properties["objectSID"].Value;
                            var sidString = new SecurityIdentifier(sidBytes, 0).Value;
                            // Each group SID is stored in string form, and only once.
                            if (!groupSids.Contains(sidString))
                            {
                                groupSids.Add(sidString);
                            }

                            groupEntry.Close();
                        }

                        // Releases the COM collection returned by Invoke; each group entry was
                        // already closed inside the loop.
                        Marshal.ReleaseComObject(userGroups);
                        break;
                    }

                    // The group branch runs only for a domain user. It takes group entries that
                    // contain the user, either directly or through one of the user's domain
                    // groups.
                    if (string.IsNullOrEmpty(domainName)
                        || !string.Equals(entry.SchemaClassName, "Group", StringComparison.OrdinalIgnoreCase)
                        || !IsUserInLocalGroup(entry, userName, domainName, remoteGroupsSid))
                    {
                        continue;
                    }

                    // Try to get sid of local group
                    var sidBytesOfLocalUserGroup = (byte[])entry.Properties["objectSID"].Value;
                    var sidStringOfLocalUserGroup = new SecurityIdentifier(sidBytesOfLocalUserGroup, 0).Value;
                    if (!groupSids.Contains(sidStringOfLocalUserGroup))
                    {
                        groupSids.Add(sidStringOfLocalUserGroup);
                    }
                }
            }

            string[] returnVal = groupSids.ToArray();
            groupSids.Clear();
            groupSids = null;

            return returnVal;
        }

        /// <summary>
        /// Scans the group's Members and stops at the first member that is the named domain user,
        /// or a group whose SID is among remoteGroupsSid.
        /// </summary>
        private static bool IsUserInLocalGroup(
            DirectoryEntry localGroupEntry, string userName, string domainName, string[] remoteGroupsSid)
        {
            if (localGroupEntry == null)
            {
                return false;
            }

            bool containUser = false;

            object members = localGroupEntry.Invoke("Members");
            foreach (object member in (System.Collections.IEnumerable)members)
            {
                var de = new DirectoryEntry(member);
                if (string.Equals(de.SchemaClassName, "User", StringComparison.OrdinalIgnoreCase)
                    && string.Equals(de.Name, userName, StringComparison.OrdinalIgnoreCase)
                    && !string.IsNullOrEmpty(de.Path))
                {
                    // Check domain user group, domain user account's path is like that:
                    // WinNT://DomainA/Administrator.
                    // Local user account's path is like that:
                    // WinNT://LocalMachine/Administrator
                    // Domain prefix is used to differ domain user account and local user account.
                    if (de.Path.IndexOf("WinNT://" + domainName + "/", 0, StringComparison.OrdinalIgnoreCase) == 0
                        || de.Path.IndexOf("WinNT://" + domainName + ".", 0, StringComparison.OrdinalIgnoreCase) == 0)
                    {
                        containUser = true;
                    }
                }

                // A nested group counts as membership when its SID is one of the user's domain
                // groups, as when a domain group was added to this local group.
                if (remoteGroupsSid != null
                    && string.Equals(de.SchemaClassName, "Group", StringComparison.OrdinalIgnoreCase))
                {
                    // Try to get sid of local group
                    byte[] sidBytesOfLocalGroupForUser = (byte[])de.Properties["objectSID"].Value;
                    string sidStringOfLocalGroupForUser = new SecurityIdentifier(sidBytesOfLocalGroupForUser, 0).Value;

                    if (remoteGroupsSid.Any(
                        remoteSid => string.Equals(remoteSid, sidStringOfLocalGroupForUser, StringComparison.OrdinalIgnoreCase)))
                    {
                        containUser = true;
                    }
                }

                // Each member entry is closed before the early break, so the match that ends the
                // loop still leaves no entry open.
                de.Close();

                if (containUser)
                {
                    break;
                }
            }

            Marshal.ReleaseComObject(members);

            return containUser;
        }

#pragma warning disable CA1725 // Avoid incorrect maintainability warnings
#pragma warning disable IDE0060 // Remove unused parameter
        /// <summary>
        /// Returns null, not an empty array, for a missing or local domain. Otherwise it returns an
        /// array that is empty when the account is not found.
        /// </summary>
        private static string[] GetRemoteGroups(
            out string userSid, out string userDisplayName, string userName, string domainName)
#pragma warning restore IDE0060 // Remove unused parameter
#pragma warning restore CA1725 // Avoid incorrect maintainability warnings
        {
            var groupSids = new List<string>();
            userSid = null;
            userDisplayName = null;

            // we sure that Machine name could be the output of Environment.MachineName.
            if (string.IsNullOrEmpty(domainName)
                || string.Equals(domainName, System.Environment.MachineName, StringComparison.OrdinalIgnoreCase))
            {
                return null;
            }

            using (var entry = new DirectoryEntry("LDAP://" + domainName))
            {
                // Secure binding without explicit credentials uses those of the current process.
                entry.AuthenticationType = AuthenticationTypes.Secure;

                using (var search = new DirectorySearcher())
                {
                    search.SearchRoot = entry;
                    // The escaped name keeps filter metacharacters from changing the query, and
                    // only the first match is read.
                    search.Filter = "(samAccountName=" + EscapeLdapFilterValue(userName) + ")";

                    SearchResult result = search.FindOne();
                    if (result != null)
                    {
                        using (DirectoryEntry userDe = result.GetDirectoryEntry())
                        {
                            GetUserSidAndDisplayName(userDe, out userSid, out userDisplayName);
                            // tokenGroups is a constructed attribute that is returned only when
                            // asked for explicitly, so it is loaded before the loop reads it.
                            userDe.RefreshCache(new[] { "tokenGroups" });

                            foreach (byte[] groupSidBytes in userDe.Properties["tokenGroups"])
                            {
                                var groupSid = new SecurityIdentifier(groupSidBytes, 0);
                                groupSids.Add(groupSid.Value);
                            }
                        }
                    }
                }
            }

            string[] returnVal = groupSids.ToArray();
            groupSids.Clear();
            groupSids = null;

            return returnVal;
        }

        /// <summary>
        /// Replaces each filter metacharacter with a backslash and its two-digit hex code, and
        /// copies other characters unchanged. For example "a*b" becomes "a\2ab". Null or empty
        /// input comes back as it is.
        /// </summary>
        private static string EscapeLdapFilterValue(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return value;
            }

            var builder = new StringBuilder();
            foreach (char c in value)
            {
                switch (c)
                {
                    case '\\':
                        builder.Append("\\5c");
                        break;
                    case '*':
                        builder.Append("\\2a");
                        break;
                    case '(':
                        builder.Append("\\28");
                        break;
                    case ')':
                        builder.Append("\\29");
                        break;
                    case '\0':
                        builder.Append("\\00");
                        break;
                    default:
                        builder.Append(c);
                        break;
                }
            }

            return builder.ToString();
        }

        private static void GetUserSidAndDisplayName(
            DirectoryEntry userEntry, out string userSid, out string userDisplayName)
        {
            if (userEntry == null)
            {
                userSid = null;
                userDisplayName = null;
                return;
            }

            // With no objectSID value, the bytes are null and the SecurityIdentifier constructor
            // throws; GetUserSid catches that.
            byte[] userSidBytes = (byte[])userEntry.Properties["objectSID"].Value;
            userSid = new SecurityIdentifier(userSidBytes, 0).Value;

            // The display name is the first string value among these three properties, checked in
            // this order.
            userDisplayName = (userEntry.Properties["lDAPDisplayName"].Value as string)
                ?? (userEntry.Properties["displayNamePrintable"].Value as string)
                ?? (userEntry.Properties["displayName"].Value as string);
        }

#pragma warning disable CA1725 // Avoid incorrect maintainability warnings
#pragma warning disable S4784 // Make sure that using this pattern is safe here.
        /// <summary>
        /// Asks the native library for the record count, then fetches that many SID and
        /// access-level pairs, and returns the level paired with the chosen SID. An empty user SID
        /// or any failed step yields 0.
        /// </summary>
        private static int GetInTouchAccessLevel(string userSid, string[] groupsSid)
#pragma warning restore S4784 // Make sure that using this pattern is safe here.
#pragma warning restore CA1725 // Avoid incorrect maintainability warnings
        {
            if (string.IsNullOrEmpty(userSid))
            {
                return 0;
            }

            // default access level
            int nDefaultAccessLevel = 0;
            int nSpecifiedUsersCount = 0;

            int errorCode = 0;
            try
            {
                Logger.LogEntry(() => "Start [Native] GetAuthenticationHistoryRecordsCount.");
#pragma warning disable CA1806 // Do not ignore method results
                errorCode = NativeMethods.GetAuthenticationHistoryRecordsCount(ref nSpecifiedUsersCount);
#pragma warning restore CA1806 // Do not ignore method results
                Logger.LogExit(() => "Exit [Native] GetAuthenticationHistoryRecordsCount.");
            }
            catch (Exception e)
            {
                e.LogToSmc("GetInTouchAccessLevel");
            }

            // The count call counts as successful only when its result is nonzero. Zero, including
            // when the call threw and errorCode kept its initial value, yields level 0.
            if (errorCode == 0)
            {
                return 0;
            }

            // Both arrays are sized from the count for the native fetch to fill. The count is
            // passed by ref again, and only its returned value drives the loop below.
            IntPtr[] SIDs = new IntPtr[nSpecifiedUsersCount];
            short[] accessLevels = new short[nSpecifiedUsersCount];

            bool recordsFetched = false;
            try
            {
                Logger.LogEntry(() => "Start [Native] GetAuthenticationHistoryRecords.");
#pragma warning disable CA1806 // Do not ignore method results
                recordsFetched = NativeMethods.GetAuthenticationHistoryRecords(SIDs, accessLevels, ref nSpecifiedUsersCount);
#pragma warning restore CA1806 // Do not ignore method results
                Logger.LogExit(() => "Exit [Native] GetAuthenticationHistoryRecords.");
            }
            catch (Exception e)
            {
                e.LogToSmc("GetInTouchAccessLevel");
            }

            if (recordsFetched && nSpecifiedUsersCount > 0)
            {
                // Get SID strings.
                string[] sidStrings = new string[nSpecifiedUsersCount];
                for (int i = 0; i < nSpecifiedUsersCount; i++)
                {
                    // Each returned BSTR is copied into a managed string and freed right after.
                    sidStrings[i] = Marshal.PtrToStringBSTR(SIDs[i]);
                    Marshal.FreeBSTR(SIDs[i]);
                }

                // Get user access level.
                int userAccessLevelIndex = GetUserAccessLevelIndex(userSid, groupsSid, sidStrings);
                // An index of -1 or one outside the levels array falls back to 0.
                nDefaultAccessLevel = (userAccessLevelIndex >= 0 && userAccessLevelIndex < accessLevels.Length)
                     ? accessLevels[userAccessLevelIndex]
                     : 0;
            }

            return nDefaultAccessLevel;
        }

        [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
        [SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters")]
        private string GetInTouchGroupName(string userName, string domainName = null, string password = null)
        {
            // The group name is always empty, so every refresh sets GroupName to the empty string.
            return string.Empty;
        }

        /// <summary>
        /// Group SIDs are tried in their order before the user SID, and the first hit wins. For
        /// example, groups [G1, G2] against records [G2, U] give index 0 from G2, even though the
        /// user SID U would match index 1.
        /// </summary>
        private static int GetUserAccessLevelIndex(string userSid, string[] userGroupSid, string[] intouchSidStrings)
        {
            Logger.LogEntry(() => "Start GetUserAccessLevelIndex.");

            int sidIndex = -1;

            // Check user group SIDs
            if (userGroupSid != null)
            {
                foreach (string groupSid in userGroupSid)
                {
                    if (string.IsNullOrEmpty(groupSid))
                    {
                        continue;
                    }

                    sidIndex = SearchSidInInTouchGroups(intouchSidStrings, groupSid);
                    if (sidIndex != -1)
                    {
                        break;
                    }
                }
            }

            // Check user Sid
            if (sidIndex == -1 && !string.IsNullOrEmpty(userSid))
            {
                sidIndex = SearchSidInInTouchGroups(intouchSidStrings, userSid);
            }

            Logger.LogExit(() => "Exit GetUserAccessLevelIndex.");

            return sidIndex;
        }

        /// <summary>
        /// Linear search for the first record equal to sid ignoring case, returning its index or
        /// -1.
        /// </summary>
        private static int SearchSidInInTouchGroups(string[] intouchSidStrings, string sid)
        {
            int returnVal = -1;
            int intouchSidStringsCount = intouchSidStrings.Length;
            for (int i = 0; i < intouchSidStringsCount; i++)
            {
                if (string.Compare(intouchSidStrings[i], sid, StringComparison.OrdinalIgnoreCase) == 0)
                {
                    returnVal = i;
                    break;
                }
            }

            return returnVal;
        }
        #region Members

        /// <summary>
        /// Instance of this manager.
        /// </summary>
        private static InTouchSecurityManager manager;

        /// <summary>
        /// Lock to get manager instance. 
        /// </summary>
        private static object managerLock = new object();

        private Dictionary<string, ModelUserInfo> mapping = new Dictionary<string, ModelUserInfo>(StringComparer.OrdinalIgnoreCase);

        private object mappingLock = new object();

        #endregion

        #region properties

        /// <summary>
        /// Gets instance of this manager.
        /// </summary>
        public static InTouchSecurityManager DefaultManager
        {
            get
            {
                // The instance is created lazily under managerLock, so concurrent first calls
                // share one instance.
                lock (managerLock)
                {
                    if (manager == null)
                    {
                        manager = new InTouchSecurityManager();
                    }
                }

                return manager;
            }
        }

        #endregion
    }
}
