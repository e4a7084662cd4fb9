namespace ElleLix.Visualization.Graphics.MACommon
{
    /// <summary>
    /// What a domain of the mobile-access runtime knows of its application: the view application
    /// folder and the product's bin folder.
    /// </summary>
    public class AppDomainProxy
    {
        public AppDomainProxy(string viewAppPath, string elleLixBinFolder)
        {
            this.ViewAppPath = viewAppPath;
            this.ElleLixBinFolder = elleLixBinFolder;
        }

        public string ViewAppPath { get; }

        public string ElleLixBinFolder { get; }
    }
}
