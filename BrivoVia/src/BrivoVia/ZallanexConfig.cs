/*
 * Typed accessors over the settings of one source in a fixed .ini file. Each accessor reads its
 * setting with a default and writes it back as a setting. UpdateDriverStation joins the current
 * values into one colon-separated string.
 */
using System;
using TagSourceLibrary.Config;

namespace BrivoVia
{
    class ZallanexConfig : SourceConfig
    {
        public enum Platform
        {
            M340 = 0,
            Premium = 1,
        }


        /// <summary>
        /// Passes a fixed .ini file name and the "XSYFile" value to SourceConfig.
        /// </summary>
        public ZallanexConfig(String configPath, String sourceName)
            : base(configPath, "Zallanex Unity Modbus.ini", sourceName,  "XSYFile")
        {
        }

        public void UpdateDriverStation()
        {
            DriverStation = SourceFile + ":" + PLCPlatform.ToString() + ":" + IP + ":" + SlaveID.ToString() + ":" + Port.ToString();
        }

        public Platform PLCPlatform
        {
            get
            {
                String platformText = ReadSetting<String>("Platform", Platform.M340.ToString());

                try
                {
                    // Parsing ignores case, so "premium" gives Premium. Text that Enum.Parse
                    // rejects falls back to M340.
                    return (Platform)Enum.Parse(typeof(Platform), platformText, true);
                }
                catch
                {
                    return Platform.M340;
                }
            }
            set
            {
                WriteSetting<String>("Platform", value.ToString());
            }
        }

        public String IP
        {
            get
            {
                return ReadSetting<String>("PLCIP", "10.10.10.1");
            }
            set
            {
                WriteSetting<String>("PLCIP", value);
            }
        }

        public Int32 Port
        {
            get
            {
                return ReadSetting<Int32>("Port", 502);
            }
            set
            {
                WriteSetting<Int32>("Port", value);
            }
        }

        public Int32 SlaveID
        {
            get
            {
                return ReadSetting<Int32>("SlaveID", 1);
            }
            set
            {
                WriteSetting<Int32>("SlaveID", value);
            }
        }

        public Boolean HMIOnly
        {
            get
            {
                return ReadSetting<Boolean>("HMIOnly", false);
            }
            set
            {
                WriteSetting<Boolean>("HMIOnly", value);
            }
        }
    }
}
