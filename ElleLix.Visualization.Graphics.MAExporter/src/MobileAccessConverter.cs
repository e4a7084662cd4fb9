using System.IO;

namespace ElleLix.Visualization.Graphics.MAExporter
{
    /// <summary>
    /// The XML file of an export: the display as the exporter read it, written beside the page and
    /// the task.
    /// </summary>
    public static class MobileAccessConverter
    {
        /// <summary>
        /// When true, the XML file is deleted once the page and the task are written.
        /// </summary>
        public static bool DeleteXMLFile { get; set; }

        /// <summary>
        /// Writes <paramref name="outputBase"/>.xml and returns its path.
        /// </summary>
        internal static string SaveXMLFile(string outputBase, string xmlContent)
        {
            string xmlFile = outputBase + ".xml";
            File.WriteAllText(xmlFile, xmlContent);
            return xmlFile;
        }
    }
}
