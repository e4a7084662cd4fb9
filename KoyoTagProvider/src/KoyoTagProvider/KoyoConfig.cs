using TagSourceLibrary.Config;

namespace KoyoTagProvider
{
    /// <summary>
    /// Settings of a Koyo source in "Koyo.ini"; the tag file is its CSVFile entry.
    /// </summary>
    public class KoyoConfig : SourceConfig
    {
        public KoyoConfig(string configPath, string sourceName)
            : base(configPath, "Koyo.ini", sourceName, "CSVFile")
        { }
    }
}
