namespace ElleLix.Client.ContentHost.Impl
{
    using System.IO;
    using ElleLix.Visualization.Graphics.MACommon;

    /// <summary>
    /// Where the runtime finds the content it shows: the display files in MAApp.SymbolFilesPath.
    /// </summary>
    public class ContentHost
    {
        private ContentHost()
        {
        }

        public static ContentHost Instance { get; } = new ContentHost();

        /// <summary>
        /// The path of the content file named <paramref name="name"/>.
        /// </summary>
        public string GetContentPath(string name)
        {
            return Path.Combine(MAApp.SymbolFilesPath ?? string.Empty, name);
        }
    }
}
