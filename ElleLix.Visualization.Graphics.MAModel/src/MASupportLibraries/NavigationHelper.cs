namespace ElleLix.Visualization.Graphics.MASupportLibraries
{
    using System;
    using System.IO;
    using System.Linq;
    using System.Xml;
    using System.Xml.Linq;
    using ElleLix.Visualization.Graphics.MACommon;

    /// <summary>
    /// The navigation of the application, as its App.xml (MAApp.AppXmlPath) holds it.
    /// </summary>
    public static class NavigationHelper
    {
        /// <summary>
        /// The XML of the navigation node whose Name is <paramref name="name"/> (case ignored); an
        /// empty string when App.xml has none.
        /// </summary>
        public static string GetNavigationActions(string name)
        {
            if (string.IsNullOrEmpty(MAApp.AppXmlPath) || !File.Exists(MAApp.AppXmlPath))
            {
                return string.Empty;
            }

            using (XmlReader reader = XmlReader.Create(MAApp.AppXmlPath, new XmlReaderSettings { XmlResolver = null }))
            {
                XElement node = XDocument.Load(reader).Descendants()
                    .FirstOrDefault(element => string.Equals((string)element.Attribute("Name"), name, StringComparison.OrdinalIgnoreCase));
                return node != null ? node.ToString(SaveOptions.DisableFormatting) : string.Empty;
            }
        }
    }
}
