using System;
using System.Collections.Generic;
using TagSourceLibrary.Config;
using System.IO;

namespace SRTPSymbolicTagProvider
{
    /// <summary>
    /// Overrides SourceConfig. Fields used in the configuration window.
    /// </summary>
    class SRTPSymbolicConfig : SourceConfig
    {
        private string _sourceName;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="configPath"> Path to the config file</param>
        /// <param name="sourceName"> Source name</param>
        public SRTPSymbolicConfig(string configPath, string sourceName) :
            base(configPath, "GE SRTP.ini", sourceName, "XSYFile")
        {
            _sourceName = sourceName;
        }

        /// <summary>
        /// Update driver station
        /// </summary>
        public void UpdateDriverStation()
        {
            // The port is not part of the station string; only the address and the fixed suffix
            // are used.
            DriverStation = IP + ":SYMBOLIC";
        }

        /// <summary>
        /// Gets or sets the ip address of the PLC. 
        /// </summary>
        public string IP
        {
            get
            {
                return ReadSetting("PLCIP", "10.10.10.1");
            }
            set
            {
                WriteSetting("PLCIP", value);
            }
        }

        /// <summary>
        /// Gets or sets port number of the PLC. 
        /// </summary>
        public int Port
        {
            get
            {
                // Read as an integer setting, so the default applies when the key is absent.
                return ReadSetting("Port", 502);
            }
            set
            {
                WriteSetting("Port", value);
            }
        }

        /// <summary>
        /// Gets or sets the file path for the XML config file. 
        /// </summary>
        public string XMLFile
        {
            get
            {
                return ReadSetting("XMLFile", "");
            }
            set
            {
                WriteSetting("XMLFile", value);
            }
        }

        /// <summary>
        /// Gets or sets the file selection name of the XML config file. 
        /// </summary>
        public string FileSelName
        {
            get
            {
                return ReadSetting("FileName", "");
            }
            set
            {
                WriteSetting("FileName", value);
            }
        }

        /// <summary>
        /// Gets source name. 
        /// </summary>
        public string SourceName
        {
            get
            {
                return _sourceName;
            }
        }

        /// <summary>
        /// Gets the full path of the XML file, relative to the parent of the config folder.
        /// </summary>
        internal string XSYFullPath
        {
            get
            {
                if (Directory.Exists(this.ConfigPath) && !(String.IsNullOrEmpty(this.XMLFile)))
                {
                    string relativePath = this.XMLFile;                    
                    DirectoryInfo pathUp = new DirectoryInfo(this.ConfigPath);
                    // String.Remove returns a new string and the result here is not assigned, so
                    // the prefix stays in relativePath.
                    if (relativePath.StartsWith(".\\"))
                    {
                        relativePath.Remove(0, 2);
                    }
                    // Joins onto the parent of the config folder, so a relative file name resolves
                    // beside that folder rather than inside it.
                    return pathUp.Parent.FullName + "\\" + relativePath;
                }
                else
                {
                    // An empty result means either the config folder is missing or no file has
                    // been chosen.
                    return "";
                }

            }
        }
    }
}
