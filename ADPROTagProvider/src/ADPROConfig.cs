using TagSourceLibrary.Config;

namespace ADPROTagProvider
{
    public class ADPROConfig : SourceConfig
    {
        /// <summary>
        /// Create a new instance of a ADPRO Configuration class.
        /// </summary>
        /// <param name="configPath"></param>
        /// <param name="sourceName"></param>
        public ADPROConfig(string configPath, string sourceName)
            : base(configPath,
                   "AutomationDirect P Series.ini",
                   sourceName,
                   "CSVFile")
        { }

        /// <summary>
        /// Tag Integration AdPro driver TCP/IP Port number. 
        /// </summary>
        public int Port
        {
            // With no Port entry in the ini file this reads 502, the same default the dialog
            // applies to an empty port box.
            get { return this.ReadSetting<int>("Port", 502); }
            set { this.WriteSetting<int>("Port", value); }
        }
    }
}
