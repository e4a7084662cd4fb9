namespace ElleLix.Visualization.Graphics.MAModel
{
    using System;
    using System.Text;
    using ElleLix.Visualization.Graphics.MAContractsLib.Contracts.ServicesContracts;
    using Newtonsoft.Json.Linq;

    /// <summary>
    /// Reads the user of a security token.
    /// </summary>
    public static class SecurityTokenExtensions
    {
        /// <summary>
        /// The user a JWT names in its payload ("unique_name", else "upn", else "sub"; a
        /// "DOMAIN\user" name gives the domain), with the token. Throws FormatException for a
        /// token that is not a JWT.
        /// </summary>
        public static UserInfo GetUserInfoFromToken(string token)
        {
            string[] parts = token.Split('.');
            if (parts.Length != 3)
            {
                throw new FormatException("The security token is not a JWT.");
            }

            string payload = parts[1].Replace('-', '+').Replace('_', '/');
            payload = payload.PadRight(payload.Length + ((4 - (payload.Length % 4)) % 4), '=');
            JObject claims = JObject.Parse(Encoding.UTF8.GetString(Convert.FromBase64String(payload)));
            string name = (string)(claims["unique_name"] ?? claims["upn"] ?? claims["sub"]) ?? string.Empty;
            int separator = name.IndexOf('\\');
            return new UserInfo
            {
                Token = token,
                DomainName = separator < 0 ? null : name.Substring(0, separator),
                UserName = name.Substring(separator + 1),
                UserDisplayName = (string)claims["name"],
            };
        }
    }
}
