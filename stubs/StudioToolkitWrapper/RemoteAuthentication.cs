// Stand-in for StudioToolkitWrapper.RemoteAuthentication (the missing C++/CLI wrapper): the runtime's security system,
// acting on the user of the given connection.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace StudioToolkitWrapper
{
    public class RemoteAuthentication
    {
        readonly IntPtr _conn;

        public RemoteAuthentication(IntPtr connHandle)
        {
            _conn = connHandle;
        }

        string[] UserInfo()
        {
            List<string[]> r = Channel.Call(_conn, "SECUSER");
            return r == null ? new[] { "", "", "", "0", "0" } : r[0];
        }

        public bool IsSecurityEnabled()
        {
            List<string[]> r = Channel.Call(_conn, "SECENABLED");
            return r != null && r[0][0] == "1";
        }

        /// <summary>Makes the user the connection's user; false when the runtime refuses the user or password.</summary>
        public bool Logon(string user, string password)
        {
            return Channel.Call(_conn, "SECLOGON", user, password) != null;
        }

        /// <summary>Logs the connection's user off; false when no one is logged on.</summary>
        public bool Logoff()
        {
            return Channel.Call(_conn, "SECLOGOFF") != null;
        }

        public string GetCurrentUserName()
        {
            return UserInfo()[0];
        }

        /// <summary>One flag a security level, true for the levels the user holds. The meaning of the argument is not
        /// known; the stand-in does not use it.</summary>
        public bool[] GetSecurityLevelArray(bool flag)
        {
            return UserInfo()[1].Select(c => c == '1').ToArray();
        }

        public string[] GetSecurityGroups()
        {
            return UserInfo()[2].Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
        }

        public bool IsAutoLogoffCountingFromLogon()
        {
            return UserInfo()[4] == "1";
        }

        public int GetAutoLogoffMinutes()
        {
            return int.Parse(UserInfo()[3], CultureInfo.InvariantCulture);
        }
    }
}
