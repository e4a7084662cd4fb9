/*
 * Per-source settings kept in the "Siemens SITIA.ini" file through the SourceConfig base, read and
 * written by key on every property access. It exposes the PLC IP, port and XSY export file name,
 * and resolves that file name against the parent of the config directory. TagsSource reads IP and
 * XSYFullPath to refresh the export from the PLC and then load it.
 */
using System;
using System.Collections.Generic;
using TagSourceLibrary.Config;
using System.IO;

namespace SITIATagProvider
{
    class SiemensConfig : SourceConfig
    {
        /// <summary>
        /// Kept so SourceName can return the name given at construction.
        /// </summary>
        string _sourceName;
        public SiemensConfig(string configPath, string sourceName)
            : base(configPath, "Siemens SITIA.ini", sourceName)
        {
            _sourceName = sourceName;
        }

        /// <summary>
        /// Copies the stored IP into the base DriverStation, so it reflects only what IP held at
        /// the moment of the call.
        /// </summary>
        public void UpdateDriverStation()
        {
            DriverStation = IP;
        }

        public string IP
        {
            get
            {
                return ReadSetting<string>("PLCIP", "");
            }
            set
            {
                WriteSetting<string>("PLCIP", value);
            }
        }

        public Int32 Port
        {
            get
            {
                // 502 is returned when the ini holds no Port entry.
                return ReadSetting<Int32>("Port", 502);
            }
            set
            {
                WriteSetting<Int32>("Port", value);
            }
        }


        public string XSYFile
        {
            get
            {
                return (ReadSetting<string>("XSYFile", ""));
            }

            set
            {
                WriteSetting<string>("XSYFile", value);
            }
        }

        public string SourceName
        {
            get
            {
                return _sourceName;
            }
        }


        internal string XSYFullPath
        {
            get
            {
                // Returns an empty string unless the config directory exists and an XSY file name
                // is set; ReloadTagsFromPLC then exits early with false.
                if (Directory.Exists(ConfigPath) && !string.IsNullOrEmpty(XSYFile))
                {
                    string xsyFileName = XSYFile;
                    DirectoryInfo di = new DirectoryInfo(ConfigPath);
                    if (xsyFileName.StartsWith(".\\"))
                    {
                        xsyFileName.Remove(0, 2);
                    }
                    // The path is built from the parent of ConfigPath, e.g. ConfigPath C:\proj\cfg
                    // with XSYFile tags.xsy gives C:\proj\tags.xsy.
                    return di.Parent.FullName + "\\" + xsyFileName;
                }
                return "";
            }
        }
    }
}
