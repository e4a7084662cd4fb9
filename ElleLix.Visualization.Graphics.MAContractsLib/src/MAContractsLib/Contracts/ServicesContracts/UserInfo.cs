using System;

namespace ElleLix.Visualization.Graphics.MAContractsLib.Contracts.ServicesContracts
{
    /// <summary>
    /// A user as the security proxy knows it: token, names and access level.
    /// </summary>
    [Serializable]
    public class UserInfo
    {
        public string Token { get; set; }

        public string UserName { get; set; }

        public string DomainName { get; set; }

        public string UserDisplayName { get; set; }

        public int AccessLevel { get; set; }

        public string GroupName { get; set; }
    }
}
