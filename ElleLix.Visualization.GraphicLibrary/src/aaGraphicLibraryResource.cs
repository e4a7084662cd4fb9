namespace ElleLix.Visualization.GraphicLibrary
{
    using System.Globalization;
    using System.Resources;

    /// <summary>
    /// The graphic library's localized strings, read from aaGraphicLibraryResource.resx.
    /// </summary>
    public static class aaGraphicLibraryResource
    {
        private static readonly ResourceManager s_resourceManager =
            new ResourceManager("ElleLix.Visualization.GraphicLibrary.aaGraphicLibraryResource", typeof(aaGraphicLibraryResource).Assembly);

        /// <summary>
        /// Returns the string stored under the given key for the current UI culture.
        /// </summary>
        public static string GetString(string name)
        {
            return s_resourceManager.GetString(name, CultureInfo.CurrentUICulture);
        }
    }
}
