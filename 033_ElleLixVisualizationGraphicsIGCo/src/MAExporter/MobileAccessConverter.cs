// Stand-in for the mobile-access graphics converter (its element converters and graphics model are not in the repository): it turns a display's elements into a plain page and its references into a task list.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Xml;
using System.Xml.Linq;

namespace ElleLix.Visualization.Graphics.MAExporter
{
    /// <summary>
    /// Converts a display file into the mobile-access files: the display's XML, the page and the
    /// task.
    /// </summary>
    public static class MobileAccessConverter
    {
        /// <summary>
        /// When true, Convert deletes the XML file it wrote once the page and task are written.
        /// </summary>
        public static bool DeleteXMLFile { get; set; }

        /// <summary>
        /// Writes <paramref name="outputBase"/>.xml (the display as read), .hsma (one div a graphic
        /// element, with its type and Name) and .msrc (each "InTouch:" reference the display
        /// holds, once, one a line). False when the display is not XML.
        /// </summary>
        public static bool Convert(string displayFile, string outputBase, out string hsmaFile, out string msrcFile)
        {
            hsmaFile = null;
            msrcFile = null;
            XDocument display;
            try
            {
                // DTDs are off, so the display cannot pull in external entities.
                using (var reader = XmlReader.Create(displayFile, new XmlReaderSettings { XmlResolver = null }))
                {
                    display = XDocument.Load(reader);
                }
            }
            catch (XmlException exception)
            {
                ElleLix.Diagnostics.Logger.LogError("Display file is not valid: " + displayFile + " " + exception.Message);
                return false;
            }

            string xmlFile = outputBase + ".xml";
            display.Save(xmlFile);

            string name = Path.GetFileName(outputBase);
            var page = new StringBuilder();
            page.AppendFormat("<div class=\"display\" id=\"{0}\">", WebUtility.HtmlEncode(name)).AppendLine();
            foreach (XElement element in display.Root.Elements())
            {
                page.AppendFormat("<div data-type=\"{0}\" data-name=\"{1}\"></div>", WebUtility.HtmlEncode(element.Name.LocalName), WebUtility.HtmlEncode((string)element.Attribute("Name") ?? string.Empty)).AppendLine();
            }

            page.AppendLine("</div>");
            hsmaFile = outputBase + ".hsma";
            File.WriteAllText(hsmaFile, page.ToString());

            var references = display.Descendants().Attributes()
                .Select(attribute => attribute.Value)
                .Where(value => value.StartsWith("InTouch:", StringComparison.OrdinalIgnoreCase))
                .Distinct();
            msrcFile = outputBase + ".msrc";
            File.WriteAllLines(msrcFile, references);

            if (DeleteXMLFile)
            {
                File.Delete(xmlFile);
            }

            return true;
        }
    }
}
