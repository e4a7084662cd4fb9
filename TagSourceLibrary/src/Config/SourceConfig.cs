using System;
using System.Text;
using System.Runtime.InteropServices;

namespace TagSourceLibrary.Config
{
    /// <summary>
    /// Represents the configuration of a given provider source.
    /// </summary>
    public abstract class SourceConfig : ISourceConfig
    {
        /// <summary>
        /// Specfies the communication method to use.
        /// </summary>
        public enum CommunicationMethod { None, Driver, OPC, OPCUA, OPCXMLDA, TCPIP, Ethernet, DRIVER, UseDriver, File, Opc };

        private string _configFile;
        private string _configPath; // configFile minus the config name
        private string _sourceName;
        private string _configName;     // from constructor
        private string _paramSourceName; // Source.<sourceName>
        private string _sourceFileEntryName; // ATSlc5TagsSchema, PLC5TagsSchema, etc..

        [DllImport("kernel32", EntryPoint = "WritePrivateProfileString")]
        private static extern long WritePrivateProfileString(string section, string key, string val, string filePath);

        [DllImport("kernel32", EntryPoint = "GetPrivateProfileString")]
        private static extern int GetPrivateProfileString(string section, string key, string def, StringBuilder retVal, int size, string filePath);

        [DllImport("kernel32", EntryPoint = "GetPrivateProfileSection")]
        private static extern long GetPrivateProfileSection(string section, StringBuilder retVal, int size, string filePath);

        /// <summary>
        /// Initializes a new instance of the <see cref="Config.SourceConfig"/> class.
        /// </summary>
        /// <param name="configPath">The config path.</param>
        /// <param name="configName">Name of the config, i.e. Config.ini or AppConfig.ini.</param>
        /// <param name="sourceName">Name of the source.</param>
        public SourceConfig(string configPath, string configName, string sourceName) : this(configPath, configName, sourceName, null) { }

        /// <summary>
        /// Initializes a new instance of the <see cref="Config.SourceConfig"/> class.
        /// </summary>
        /// <param name="configPath">The config path.</param>
        /// <param name="configName">Name of the config, i.e. Config.ini or AppConfig.ini.</param>
        /// <param name="sourceName">Name of the source.</param>
        /// <param name="sourceFileEntryName">Name of the source file entry.</param>
        public SourceConfig(string configPath, string configName, string sourceName, string sourceFileEntryName)
        {
            // A null path throws NullReferenceException before this check. Only an empty path
            // gives ArgumentException.
            if (configPath.Length < 1)
            {
                throw new ArgumentException("Invalid configuration path", "configPath");
            }
            // A trailing backslash is ensured so that the file name and the relative "..\" joins
            // below form valid paths.
            if (configPath[configPath.Length - 1] != '\\')
            {
                configPath += '\\';
            }

            _configFile = configPath + configName;
            _configPath = configPath;
            _configName = configName;

            _sourceName = sourceName;
            _sourceFileEntryName = sourceFileEntryName;

            _paramSourceName = "Source." + sourceName;

            // look for a source with this name
            int sourceCount = ReadSetting<int>("Sources", "Count", 0);

            int i = 0;
            for (; i < sourceCount; i++)
            {
                string name = ReadSetting<string>("Sources", "Source" + i, "");

                // Names are compared without regard to case, so "Plc1" and "PLC1" are the same
                // source.
                if (string.Compare(name, sourceName, true) == 0)
                {
                    // we already know this source
                    break;
                }
            }

            // The loop reaches sourceCount only when no match was found, and then the name is
            // appended at index Count.
            if (i >= sourceCount)
            {
                // create it
                WriteSetting<string>("Sources", "Source" + sourceCount, sourceName);
                WriteSetting<int>("Sources", "Count", sourceCount + 1);
            }
        }

        /// <summary>
        /// Removes this instance.
        /// </summary>
        public void Remove()
        {
            // The whole file is rewritten to a temporary file, then swapped in. This removes the
            // source's list entry and its [Source.name] section.
            string tmpFile = _configPath + "tmp.ini";
            
            using (System.IO.TextWriter twConfig = System.IO.File.CreateText(tmpFile))
            {
                int nSources = ReadSetting<int>("Sources", "Count", 0);

                int sourceCopyCount = 0;

                twConfig.WriteLine("[Sources]");
                // When Count is zero, no Count line is written, so a later read falls back to the
                // default of 0.
                if (nSources - 1 >= 0)
                {
                    twConfig.WriteLine("Count=" + (nSources - 1));
                }

                for (int i = 0; i < nSources; i++)
                {
                    string sourceName = ReadSetting<string>("Sources", "Source" + i, "");

                    if (string.Compare(sourceName, _sourceName, true) != 0)
                    {
                        // The remaining sources are renumbered densely from Source0, so the
                        // indexes stay contiguous.
                        twConfig.WriteLine("Source" + sourceCopyCount++ + "=" + sourceName);
                    }
                }

                using (System.IO.TextReader trConfig = System.IO.File.OpenText(_configFile))
                {
                    string line;

                    // Copying starts only at the first section header. [Sources] is dropped and
                    // replaced by the rebuilt [Sources] written above.
                    bool copy = false;
                    while ((line = trConfig.ReadLine()) != null)
                    {
                        // Every section header sets the copy state. Only [Sources] and the removed
                        // source's section are skipped.
                        if (line.Contains("[Source."))
                        {
                            copy = true;
                            int indexOf = line.IndexOf('.');
                            // Takes the text between the first '.' and the last character,
                            // assuming the header ends with ']'. For "[Source.PLC1]" this gives
                            // "PLC1".
                            string sourceName = line.Substring(indexOf + 1, line.Length - (indexOf + 1) - 1);
                            if (string.Compare(sourceName, _sourceName, true) == 0)
                            {
                                copy = false;
                            }
                        }
                        else if (line.TrimStart().StartsWith("["))
                        {
                            copy = string.Compare(line.Trim(), "[Sources]", true) != 0;
                        }
                        if (copy)
                        {
                            twConfig.WriteLine(line);
                        }
                    }
                    trConfig.Close();
                }
                twConfig.Close();
            }
            // Delete-then-move is not atomic. A failure between the two steps leaves only tmp.ini.
            System.IO.File.Delete(_configFile);
            System.IO.File.Move(tmpFile, _configFile);
        }

        /// <summary>
        /// Returns a relative path based on configPath folder.
        /// </summary>
        /// <param name="path">The path.</param>
        /// <returns></returns>
        protected string GetRelativePath(string path)
        {
            return GetAppRelativePath(path, _configPath);
        }

        /// <summary>
        /// Represents the path of the congfig file.
        /// </summary>
        /// <value>The config path.</value>
        public string ConfigPath
        {
            get
            {
                return _configPath;
            }
        }

        /// <summary>
        /// Gets the app relative path.
        /// </summary>
        /// <param name="path">The path.</param>
        /// <param name="configPath">The config path.</param>
        /// <returns></returns>
        public static string GetAppRelativePath(string path, string configPath)
        {
            // The relative root is the parent of the config folder. For "C:\App\Config\" this
            // gives "C:\App\".
            int idxAppPath = configPath.Substring(0, configPath.Length - 1).LastIndexOf('\\');
            string sAppPath = configPath.Substring(0, idxAppPath + 1);

            string[] appSplitted = sAppPath.Split(new char[] { System.IO.Path.DirectorySeparatorChar });
            string[] pathSplitted = path.Split(new char[] { System.IO.Path.DirectorySeparatorChar });

            int max = Math.Min(appSplitted.Length, pathSplitted.Length);

            int filenameIdx = pathSplitted.Length - 1;
            int diridx = appSplitted.Length - 1;

            // Paths on a different root, or with a differently cased first segment (the comparison
            // is case-sensitive), are returned unchanged.
            if (max > 0 && string.Compare(pathSplitted[0], appSplitted[0]) == 0)
            {
                StringBuilder sb = new StringBuilder(255);
                for (int i = 0; i < max; i++)
                {
                    if (string.Compare(pathSplitted[i], appSplitted[i]) != 0)
                    {
                        // For each remaining app directory this adds one "..\" to climb out. With
                        // the root "C:\App\" and "C:\Data\x.csv", the result is ".\..\Data\x.csv".
                        for (int j = i; j < diridx; j++)
                        {
                            sb.Append(@"..\");
                        }

                        for (int j = i; j < filenameIdx; j++)
                        {
                            sb.Append(pathSplitted[j]);
                            sb.Append(@"\");
                        }

                        sb.Append(pathSplitted[filenameIdx]);

                        break;
                    }
                }

                // When every compared segment matched, only the file name is kept. For example,
                // "C:\App\x.csv" gives ".\x.csv".
                if (sb.Length == 0)
                {
                    sb.Append(pathSplitted[filenameIdx]);
                }

                sb.Insert(0, ".\\");

                return sb.ToString();
            }
            else
            {
                return path;
            }
        }

        /// <summary>
        /// Returns the source file including the config path.
        /// </summary>
        /// <value>The full path source file.</value>
        public string FullPathSourceFile
        {
            get
            {
                if (string.IsNullOrEmpty(SourceFile))
                {
                    return null;
                }
                else
                {
                    if (System.IO.Path.IsPathRooted(SourceFile))
                    {
                        return SourceFile;
                    }
                    else
                    {
                        // Relative source files resolve against the parent of the config folder,
                        // matching the base GetAppRelativePath uses.
                        return System.IO.Path.GetFullPath(ConfigPath + @"..\" + SourceFile);
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets the source file name.
        /// </summary>
        /// <value>The source file.</value>
        public virtual string SourceFile
        {
            get
            {
                // A source without an entry name has no source file. The setter then silently
                // ignores writes.
                if (string.IsNullOrEmpty(_sourceFileEntryName))
                {
                    return null;
                }
                else
                {
                    return ReadSetting<string>(_sourceFileEntryName, "");
                }
            }
            set
            {
                if (!string.IsNullOrEmpty(_sourceFileEntryName))
                {
                    WriteSetting<string>(this._sourceFileEntryName, value);
                }
            }
        }

        /// <summary>
        /// Gets or sets the comm method.
        /// </summary>
        /// <value>The comm method.</value>
        public CommunicationMethod CommMethod
        {
            get
            {
                // An unknown or malformed value falls back to Driver instead of throwing.
                string param = ReadSetting<string>("CommMethod", "Driver");
                try
                {
                    return (CommunicationMethod)Enum.Parse(typeof(CommunicationMethod), param, true);
                }
                catch
                {
                    return CommunicationMethod.Driver;
                }
            }
            set
            {
                WriteSetting<string>("CommMethod", value.ToString());
            }
        }

        /// <summary>
        /// Gets or sets the name of the driver.
        /// </summary>
        /// <value>The name of the driver.</value>
        public string DriverName
        {
            get
            {
                return ReadSetting<string>("DriverName", "");
            }
            set
            {
                WriteSetting<string>("DriverName", value);
            }
        }

        /// <summary>
        /// Gets or sets the driver station.
        /// </summary>
        /// <value>The driver station.</value>
        public string DriverStation
        {
            get
            {
                return ReadSetting<string>("DriverStation", "");
            }
            set
            {
                WriteSetting<string>("DriverStation", value);
            }
        }

        /// <summary>
        /// Gets or sets the OPC server.
        /// </summary>
        /// <value>The OPC server.</value>
        public string OPCServer
        {
            get
            {
                return ReadSetting<string>("OPCServer", "");
            }
            set
            {
                WriteSetting<string>("OPCServer", value);
            }
        }

        /// <summary>
        /// Gets or sets the OPC server IP.
        /// </summary>
        /// <value>The OPC server IP.</value>
        public string OPCServerIP
        {
            get
            {
                return ReadSetting<string>("OPCServerIP", "");
            }
            set
            {
                WriteSetting<string>("OPCServerIP", value);
            }
        }

        /// <summary>
        /// Gets or sets the OPC server update rate.
        /// </summary>
        /// <value>The OPC server update rate.</value>
        public Int32 OPCServerUpdateRate
        {
            get
            {
                return ReadSetting<Int32>("OPCServerUpdateRate", 0);
            }
            set
            {
                WriteSetting<Int32>("OPCServerUpdateRate", value);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [auto sync].
        /// </summary>
        /// <value><c>true</c> if [auto sync]; otherwise, <c>false</c>.</value>
        public bool AutoSync
        {
            get
            {
                return ReadSetting<bool>("AutoSync", true);
            }
            set
            {
                WriteSetting<bool>("AutoSync", value);
            }
        }

        /// <summary>
        /// Gets or sets the OPCUA URL.
        /// </summary>
        /// <value>The OPCUA URL.</value>
        public string OPCUAUrl
        {
            get
            {
                return ReadSetting<string>("OPCUAUrl", "");
            }
            set
            {
                WriteSetting<string>("OPCUAUrl", value);
            }
        }

        /// <summary>
        /// Gets or sets the OPCUA username.
        /// </summary>
        /// <value>The OPCUA username.</value>
        public string OPCUAUsername
        {
            get
            {
                return ReadSetting<string>("OPCUAUsername", "");
            }
            set
            {
                WriteSetting<string>("OPCUAUsername", value);
            }
        }

        /// <summary>
        /// Gets or sets the OPCUA password.
        /// </summary>
        /// <value>The OPCUA password.</value>
        public string OPCUAPassword
        {
            get
            {
                return ReadSetting<string>("OPCUAPassword", "");
            }
            set
            {
                WriteSetting<string>("OPCUAPassword", value);
            }
        }

        /// <summary>
        /// Gets or sets the OPCUA timeout.
        /// </summary>
        /// <value>The OPCUA timeout.</value>
        public int OPCUATimeout
        {
            get
            {
                return ReadSetting<int>("OPCUATimeout", 0);
            }
            set
            {
                WriteSetting<int>("OPCUATimeout", value);
            }
        }

        /// <summary>
        /// Gets or sets the OPCUA security policy.
        /// </summary>
        /// <value>The OPCUA security policy.</value>
        public OPCUASecurityPolicy OPCUASecurityPolicy
        {
            get
            {
                // Unlike CommMethod, this parse is case-sensitive and has no fallback, so an
                // invalid value in the file throws.
                return (OPCUASecurityPolicy)Enum
                    .Parse(
                        typeof(OPCUASecurityPolicy), 
                        ReadSetting<string>("OPCUASecurityPolicy", 
                                            OPCUASecurityPolicy.None.ToString()));
            }
            set
            {
                WriteSetting<string>("OPCUASecurityPolicy", value.ToString());
            }
        }

        /// <summary>
        /// Gets or sets the OPCUA message security.
        /// </summary>
        /// <value>The OPCUA message security.</value>
        public OPCUAMessageSecurity OPCUAMessageSecurity
        {
            get
            {
                // Stored as an int, so any number, including one that is not a defined enum value,
                // converts without error.
                return (OPCUAMessageSecurity)ReadSetting<int>("OPCUAMessageSecurity", 0);
            }
            set
            {
                WriteSetting<int>("OPCUAMessageSecurity", (int)value);
            }
        }

        /// <summary>
        /// Gets or sets the OPCUA trust list.
        /// </summary>
        /// <value>The OPCUA trust list.</value>
        public string OPCUATrustList
        {
            get
            {
                return ReadSetting<string>("OPCUATrustList", "");
            }
            set
            {
                WriteSetting<string>("OPCUATrustList", value);
            }
        }

        /// <summary>
        /// Gets or sets the OPCUA issuer list.
        /// </summary>
        /// <value>The OPCUA issuer list.</value>
        public string OPCUAIssuerList
        {
            get
            {
                return ReadSetting<string>("OPCUAIssuerList", "");
            }
            set
            {
                WriteSetting<string>("OPCUAIssuerList", value);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [OPCUA automatically accept].
        /// </summary>
        /// <value><c>true</c> if [OPCUA automatically accept]; otherwise, <c>false</c>.</value>
        public bool OPCUAAutomaticallyAccept
        {
            get
            {
                // Booleans here are stored as 0 or 1. AutoSync instead stores True or False
                // through bool.ToString.
                return ReadSetting<int>("OPCUAAutomaticallyAccept", 0) != 0;
            }
            set
            {
                WriteSetting<int>("OPCUAAutomaticallyAccept", value ? 1 : 0);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [OPCUA request by node ID].
        /// </summary>
        /// <value><c>true</c> if [OPCUA request by node ID]; otherwise, <c>false</c>.</value>
        public bool OPCUARequestByNodeID
        {
            get
            {
                return ReadSetting<int>("OPCUARequestByNodeID", 0) != 0;
            }
            set
            {
                WriteSetting<int>("OPCUARequestByNodeID", value ? 1 : 0);
            }
        }

        /// <summary>
        /// Gets or sets the OPCUA publish rate.
        /// </summary>
        /// <value>The OPCUA publish rate.</value>
        public int OPCUAPublishRate
        {
            get
            {
                return ReadSetting<int>("OPCUAPublishRate", 1000);
            }
            set
            {
                WriteSetting<int>("OPCUAPublishRate", value);
            }
        }

        /// <summary>
        /// Finds the source.
        /// </summary>
        /// <param name="section">The section.</param>
        /// <returns></returns>
        public bool FindSource(string section)
        {
            StringBuilder sb = new StringBuilder(1025);
            // The section is found when it has any content. A section that exists but is empty
            // reads as not found.
            GetPrivateProfileSection("Source." + section, sb, 1024, _configFile);
            if (sb.Length > 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Reads the setting.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="section">The section.</param>
        /// <param name="setting">The setting.</param>
        /// <param name="def">The def.</param>
        /// <param name="file">The file.</param>
        /// <returns></returns>
        protected T ReadSetting<T>(string section, string setting, T def, string file)
        {
            StringBuilder sb = new StringBuilder(1025);
            // The buffer has room for 1024 characters, and longer values are cut short. An empty
            // string stored in the file reads back as the default.
            GetPrivateProfileString(section, setting, def.ToString(), sb, 1024, file);
            if (sb.ToString() == "")
            {
                return def;
            }
            else
            {
                // The conversion uses the current culture, and text that cannot be converted
                // throws.
                return (T)Convert.ChangeType(sb.ToString(), typeof(T));
            }
        }

        /// <summary>
        /// Writes the setting.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="section">The section.</param>
        /// <param name="setting">The setting.</param>
        /// <param name="val">The val.</param>
        /// <param name="file">The file.</param>
        protected void WriteSetting<T>(string section, string setting, T val, string file)
        {
            // The file argument is ignored. Writes always go to this source's own config file.
            WritePrivateProfileString(section, setting, val.ToString(), _configFile);
        }

        /// <summary>
        /// Reads the setting.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="section">The section.</param>
        /// <param name="setting">The setting.</param>
        /// <param name="def">The def.</param>
        /// <returns></returns>
        protected T ReadSetting<T>(string section, string setting, T def)
        {
            return ReadSetting<T>(section, setting, def, _configFile);
        }

        /// <summary>
        /// Writes the setting.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="section">The section.</param>
        /// <param name="setting">The setting.</param>
        /// <param name="val">The val.</param>
        protected void WriteSetting<T>(string section, string setting, T val)
        {
            WriteSetting<T>(section, setting, val, _configFile);
        }

        /// <summary>
        /// Reads the setting.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="setting">The setting.</param>
        /// <param name="def">The def.</param>
        /// <returns></returns>
        protected T ReadSetting<T>(string setting, T def)
        {
            // Setting names without a section belong to this source's [Source.<name>] section.
            return ReadSetting<T>(_paramSourceName, setting, def);
        }

        /// <summary>
        /// Writes the setting.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="setting">The setting.</param>
        /// <param name="val">The val.</param>
        protected void WriteSetting<T>(string setting, T val)
        {
            WriteSetting<T>(_paramSourceName, setting, val);
        }

    }
}
