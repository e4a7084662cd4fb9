/*
 * Stores one tag source's PLC settings through the inherited ReadSetting and WriteSetting, each
 * with a default when unset, and builds the base DriverStation string from them.
 */
using System;
using TagSourceLibrary.Config;

namespace OMRONTagProvider
{
    class OMRONConfig : SourceConfig
    {
        private string _sourceName;

        /// <summary>
        /// Passes the settings file name and the source name to the base and sets DriverName.
        /// </summary>
        public OMRONConfig(string configPath, string sourceName)
            : base(configPath, "OMRON.ini", sourceName)
        {
            DriverName = "OMRON";
            _sourceName = sourceName;
        }

        public string SourceName
        {
            get
            {
                return _sourceName;
            }
        }

        public void UpdateDriverStation()
        {
            if (PLCModel == "NJ/NX")
            {
                PLCModel = "NJ";
            }

            base.DriverStation = IP + ":" + NodeID + ":" + PLCModel;

        }

        public String IP
        {
            get
            {
                return ReadSetting<string>("PLCIP", "10.10.10.1");
            }
            set
            {
                WriteSetting<string>("PLCIP", value);
            }
        }

        public bool SystemTags
        {
            get
            {
                return ReadSetting<bool>("SystemTags", false);
            }
            set
            {
                WriteSetting<bool>("SystemTags", value);
            }
        }

        /// <summary>
        /// Kept as a string; the 0 to 255 range check happens in the configuration form's OK
        /// handler.
        /// </summary>
        public string NodeID
        {
            get
            {
                return ReadSetting<string>("NodeID", "1");
            }
            set
            {
                WriteSetting<string>("NodeID", value);
            }
        }

        public string PLCModel
        {
            get
            {
                return ReadSetting<string>("PLCModel", "NJ/NX");
            }
            set
            {
                WriteSetting<string>("PLCModel", value);
            }
        }

    }
}
