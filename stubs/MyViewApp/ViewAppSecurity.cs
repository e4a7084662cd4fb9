// Stand-in for the view application runtime's security: the logged-in user's access level and roles, as the host sets
// them, and the named credentials the application is configured with, read from the file that MYVIEWAPP_CREDENTIALS
// names (one [credential name] section a credential, then key=value lines).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace ElleLix.Client.RuntimeData.Contracts
{
    public class ViewAppSecurity
    {
        /// <summary>
        /// The access level of the user who is logged in; the host sets it when a user logs in.
        /// </summary>
        public int LoggedInAccessLevel { get; set; }

        /// <summary>
        /// The comma-separated roles of the user who is logged in; the host sets them when a user logs in.
        /// </summary>
        public string LoggedInUserRoles { get; set; } = string.Empty;

        /// <summary>
        /// The keys and values of the named credential; empty when it is not configured.
        /// </summary>
        public Dictionary<string, string> GetNamedCredentials(string credentialName)
        {
            var credentials = new Dictionary<string, string>();
            string file = Environment.GetEnvironmentVariable("MYVIEWAPP_CREDENTIALS");
            if (string.IsNullOrEmpty(file) || !File.Exists(file))
            {
                return credentials;
            }

            string section = null;
            foreach (string rawLine in File.ReadAllLines(file))
            {
                string line = rawLine.Trim();
                if (line.StartsWith("[", StringComparison.Ordinal) && line.EndsWith("]", StringComparison.Ordinal))
                {
                    section = line.Substring(1, line.Length - 2).Trim();
                    continue;
                }

                int equals = line.IndexOf('=');
                if (equals > 0 && string.Equals(section, credentialName, StringComparison.OrdinalIgnoreCase))
                {
                    credentials[line.Substring(0, equals).Trim()] = line.Substring(equals + 1).Trim();
                }
            }

            return credentials;
        }

        /// <summary>
        /// The names of the configured credentials, as their [credential name] sections give them.
        /// </summary>
        public string[] GetCredentialNames()
        {
            string file = Environment.GetEnvironmentVariable("MYVIEWAPP_CREDENTIALS");
            if (string.IsNullOrEmpty(file) || !File.Exists(file))
            {
                return new string[0];
            }

            return File.ReadAllLines(file)
                .Select(line => line.Trim())
                .Where(line => line.StartsWith("[", StringComparison.Ordinal) && line.EndsWith("]", StringComparison.Ordinal))
                .Select(line => line.Substring(1, line.Length - 2).Trim())
                .Distinct(StringComparer.OrdinalIgnoreCase)
                .ToArray();
        }
    }
}
