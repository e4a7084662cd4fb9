using System.Configuration;

namespace CalroRel
{
    /// <summary>
    /// The screen password, read from the program's settings (appSettings key "CP").
    /// </summary>
    public static class ProtectedData
    {
        public static string CP
        {
            get { return ConfigurationManager.AppSettings["CP"]; }
        }
    }
}
