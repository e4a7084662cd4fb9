using System;
using System.Configuration;

namespace Studio.ADOServer.DB
{
    /// <summary>
    /// The gateway's settings: appSettings keys "Section.Key" in the program's .config file.
    /// </summary>
    internal class StDBSettings
    {
        private StDBSettings()
        {
        }

        internal static string GetString(string section, string key, string defaultValue)
        {
            string value = ConfigurationManager.AppSettings[section + "." + key];
            return value == null ? defaultValue : value;
        }

        /// <summary>
        /// The default also stands for a value that is not a number.
        /// </summary>
        internal static int GetInt(string section, string key, int defaultValue)
        {
            int value;
            return Int32.TryParse(GetString(section, key, ""), out value) ? value : defaultValue;
        }
    }
}
