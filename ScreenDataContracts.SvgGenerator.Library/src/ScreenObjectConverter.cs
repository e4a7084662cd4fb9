/*
 * Turns a Screen into an XmlDocument whose div root holds the SVG nodes of each screen object, in
 * list order. Before converting, ConvertToSvg calls LoadXmlTemplate. That method reads the
 * embedded templates.html once, strips its default namespace declarations, and indexes each
 * template element by id in a static dictionary, which FindTemplate reads under the same lock.
 * Each object then goes through ConvertElement, which asks ScreenObjectFactory for a converter and
 * appends what it returns. A missing converter, null output or an exception is only logged, so one
 * failing object does not stop the rest.
 */
namespace ScreenDataContracts.SvgGenerator.Library
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.IO;
    using System.Linq;
    using System.Reflection;
    using System.Text.RegularExpressions;
    using System.Xml;
    using System.Xml.Serialization;
    
    /// <summary>
    /// Catch all class for screen data contract operation
    /// </summary>
    public static class ScreenObjectConverter
    {
        #region SVG Template logic
        
        /// <summary>
        /// Besides naming the resource, this exact string is how LoadXmlTemplate tells an
        /// embedded-resource load from a file path; any other path is read from disk.
        /// </summary>
        private const string TemplateFile = "templates.html";

        /// <summary>
        /// Guards templateMapping between LoadXmlTemplate rebuilding it and FindTemplate reading
        /// it.
        /// </summary>
        private static object templateMappingLock = new object();

        /// <summary>
        /// Path of the last successful template load; it is set only after indexing finishes, so a
        /// missing resource or file is tried again on the next call.
        /// </summary>
        private static string templatePath = null;
        /// <summary>
        /// Document that owns the indexed template elements; the XmlElements in templateMapping are
        /// nodes of this document.
        /// </summary>
        private static XmlDocument templates = null;
        /// <summary>
        /// Maps template id to template element, with ids compared ignoring case; stays null until
        /// a load reaches the indexing step.
        /// </summary>
        private static System.Collections.Generic.Dictionary<string, XmlElement> templateMapping=null;
        
        /// <summary>
        /// Convert <see cref="Screen"/> to Svg content
        /// </summary>
        /// <param name="screen">The target screen instance.</param>
        /// <param name="logger">The function to write log.</param>
        /// <returns>
        /// The root SVG <see cref="XmlDocument" /> instance of the target screen. 
        /// Null will be returned if the screen is null.
        /// </returns>
        [SuppressMessage("Microsoft.Design", "CA1059:MembersShouldNotExposeCertainConcreteTypes")]
        public static XmlDocument ConvertToSvg(Screen screen, Action<string, LogType> logger = null)
        {
            // Start time for the Trace message that reports how long the conversion took.
            var startTime = DateTime.Now;
            // Returns at once when templates.html is already indexed, so only the first conversion
            // pays for reading the resource.
            LoadXmlTemplate(TemplateFile, true, logger);
            
            XmlDocument screenDoc = new XmlDocument {PreserveWhitespace = true};
            // A null screen or null object list skips LoadXml, so the returned document has no
            // root element at all.
            if (screen != null && screen.ObjectsList != null)
            {
                // The div is the container that each converted node is appended to.
                screenDoc.LoadXml("<div/>");
                var svgHelper = new SvgHelper(screenDoc);
                // CssHelper is built from svgHelper rather than from the document, through the
                // base constructor that takes another helper.
                var cssHelper = new CssHelper(svgHelper);

                foreach (var obj in screen.ObjectsList)
                {
                    // The screen's engine number goes to every converter; a null entry in
                    // ObjectsList is skipped inside ConvertElement.
                    ConvertElement(obj, screenDoc, screenDoc.DocumentElement, svgHelper, cssHelper, screen.Attributes.Engine, logger);
                }
            }
            
            if (logger != null)
            {
                logger("[Svg Conveter] Convert screen SVG done within "
                        + DateTime.Now.Subtract(startTime).TotalSeconds + " seconds.", LogType.Trace);
            }
            
            return screenDoc;
        }

        /// <summary>
        /// Converts one object and appends its non-null nodes to domContainerNode. Returns the
        /// converter only when Convert gave a non-null array, even an empty one. A null object, an
        /// unmapped type, null output or any exception gives null. An exception raised partway
        /// through appending leaves the nodes already appended in place.
        /// </summary>
        internal static IScreenObjectConverter ConvertElement(ObjectBase screenObj
            , XmlDocument doc
            , XmlNode domContainerNode
            , SvgHelper svgHelper
            , CssHelper cssHelper
            , uint engine
            , Action<string, LogType> logger = null)
        {
            IScreenObjectConverter converter = null;
            if (screenObj != null)
            {
                try
                {
                    // GetConverter creates a new converter instance on each call, or returns null
                    // for a type it does not map.
                    var foundConverter = ScreenObjectFactory.GetConverter(screenObj);
                    if (foundConverter != null)
                    {
                        var domNodes = foundConverter.Convert(screenObj, doc, svgHelper, cssHelper, engine);
                        if (domNodes != null)
                        {
                            foreach (var domNode in domNodes)
                            {
                                if (domNode != null)
                                {
                                    domContainerNode.AppendChild(domNode);
                                }
                            }
                            converter = foundConverter;
                        }
                        else if (logger != null)
                        {
                            logger("[SVG Converter] Cannot get converted SVG content for type: "
                                + screenObj.GetType().Name, LogType.Info);
                        }
                    }
                    else if (logger != null)
                    {
                        logger("[SVG Converter] Cannot find SVG converter for type: "
                            + screenObj.GetType().Name, LogType.Info);
                    }
                }
                catch (Exception ex)
                {
                    if (logger != null)
                    {
                        logger("[SVG Converter] Convert screen object with type: "
                            + screenObj.GetType().Name
                            + " failed: " + ex.Message, LogType.Info);
                        // The failure is logged at Info level, with the stack trace as a separate
                        // Trace entry, and the exception is not rethrown.
                        logger(ex.StackTrace, LogType.Trace);
                    }
                }
            }

            return converter;
        }

        /// <summary>
        /// Looks up a template element by id, ignoring case, or returns null when there is none; it
        /// expects LoadXmlTemplate to have created templateMapping first. The element returned is
        /// the node inside the shared templates document itself.
        /// </summary>
        internal static XmlElement FindTemplate(string templateId)
        {
            lock (templateMappingLock)
            {
                if (templateMapping.ContainsKey(templateId))
                {
                    return templateMapping[templateId];
                }
            }
            return null;
        }

        /// <summary>
        /// Get inner XML from <see cref="IXPathNavigable"/> without namespace
        /// </summary>
        /// <param name="doc">The XML document</param>
        /// <returns>The XML string</returns>
        [SuppressMessage("Microsoft.Globalization", "CA1307:SpecifyStringComparison")]
        public static string GetInnerXmlDocWithoutNamespace(System.Xml.XPath.IXPathNavigable doc)
        {
            // Any IXPathNavigable other than an XmlDocument, such as an XPathDocument, yields an
            // empty string rather than its markup.
            var xmlDoc = doc as XmlDocument;
            if (xmlDoc == null)
            {
                return string.Empty;
            }
            return GetXmlDocWithoutNamespace(xmlDoc.InnerXml);
        }

        /// <summary>
        /// Get outter XML from <see cref="IXPathNavigable"/> without namespace
        /// </summary>
        /// <param name="doc">The XML document</param>
        /// <returns>The XML string</returns>
        [SuppressMessage("Microsoft.Globalization", "CA1307:SpecifyStringComparison")]
        public static string GetOuterXmlDocWithoutNamespace(System.Xml.XPath.IXPathNavigable doc)
        {
            var xmlDoc = doc as XmlDocument;
            if (xmlDoc == null)
            {
                return string.Empty;
            }
            return GetXmlDocWithoutNamespace(xmlDoc.OuterXml);
        }

        /// <summary>
        /// Remove namespace from Xml document
        /// </summary>
        /// <param name="currentContent">The Xml document content</param>
        /// <returns>The Xml document content without namespace</returns>
        public static string GetXmlDocWithoutNamespace(string currentContent)
        {
            // Matches whitespace, then xmlns with an optional colon and one word character, the
            // equals sign, a double-quoted value and an optional version attribute right after it;
            // all of that is deleted. For example <svg xmlns="u" version="1.1" x="0"> becomes <svg
            // x="0">, while a version attribute not directly after the xmlns one is kept.
            string pattern = @"\s+xmlns\s*(:\w)?" //xmlns:abc or xmlns
                + @"\s*=\s*" // =
                + "\\\"(?<url>[^\\\"]*)\\\"" // "http://www.w3.org/2000/svg"
                + "(\\s+version\\s*=\\s*\\\"\\S*\\\")?"; //version="1.1"
            return Regex.Replace(currentContent, pattern, string.Empty); //remove namespace
        }

        // Remove namespace from Xml document
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]       
        private static void RemoveAllNamespaces(XmlDocument doc)
        {            
            // Serializes the document, strips the declarations and loads the result back through
            // InnerXml, which replaces the whole content.
            doc.InnerXml = GetInnerXmlDocWithoutNamespace(doc);
        }

        /// <summary>
        /// Loads templates from the embedded resource or from a file, then rebuilds templateMapping
        /// from each /templates/template element that has an id. It returns early, leaving the map
        /// untouched, when the path is already loaded, the resource is missing or the file does not
        /// exist.
        /// </summary>
        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
        [SuppressMessage("Microsoft.Maintainability", "CA1505:AvoidUnmaintainableCode")]
        private static void LoadXmlTemplate(string path, bool removeNamespace = false, Action<string, LogType> logger = null)
        {
            //if path equal templatePath, no need to load it again.
            if (templateMapping != null && string.Equals(path, templatePath, StringComparison.CurrentCultureIgnoreCase))
            {
                return;
            }

            //reload the new templates
            var loadedTemplates = new XmlDocument();
            // A read or parse failure in this block is logged and not rethrown.
            try
            {
                if (path == TemplateFile)
                {
                    var assy = Assembly.GetExecutingAssembly();
                    var resName = assy.GetManifestResourceNames();
                    // Takes the first manifest resource name that ends in templates.html, ignoring
                    // case, so the resource can carry any namespace prefix.
                    string name = resName.FirstOrDefault(r => !string.IsNullOrEmpty(r) && r.EndsWith(path, StringComparison.OrdinalIgnoreCase));
                    if (!string.IsNullOrEmpty(name))
                    {
                        using (Stream sr = assy.GetManifestResourceStream(name))
                        {
                            loadedTemplates.Load(sr);
                        }
                    }
                    else
                    {
                        logger?.Invoke("[SVG Converter] SVG templates resource not exist. " + path, LogType.Info);
                        return;
                    }

                }
                else if (File.Exists(path))
                {
                    loadedTemplates.Load(path);
                }
                else
                {
                    logger?.Invoke("[SVG Converter] SVG templates file not exist. " + path, LogType.Info);
                    return;
                }
            }
            catch (Exception ex)
            {
                if (logger != null)
                {
                    logger("[SVG Converter] Read SVG templates failed: "
                        + ex.Message, LogType.Info);
                    logger(ex.StackTrace, LogType.Trace);
                }
            }


            if (removeNamespace)
            {
                // Runs before indexing, so the elements stored in templateMapping come from the
                // reloaded, namespace-free content.
                RemoveAllNamespaces(loadedTemplates);
            }


            // The map is cleared and refilled inside the lock, and FindTemplate takes the same
            // lock, so a lookup never sees a half-built map.
            lock (templateMappingLock)
            {
                try
                {
                    if (templateMapping == null)
                    {
                        templateMapping = new System.Collections.Generic.Dictionary<string, XmlElement>(StringComparer.OrdinalIgnoreCase);
                    }
                    else
                    {
                        templateMapping.Clear();
                    }

                    templates = loadedTemplates;
                    var templateNodes = templates.SelectNodes("/templates/template");
                    if (templateNodes == null)
                    {
                        logger?.Invoke("[SVG Converter] SVG templates don't have template tags.", LogType.Info);
                        return;
                    }

                    foreach (var node in templateNodes)
                    {
                        if (node is XmlElement elem)
                        {
                            var attrId = elem.Attributes["id"];
                            if (attrId != null)
                            {
                                string id = attrId.Value;
                                // With duplicate ids, compared ignoring case, the first template
                                // in document order wins.
                                if (!templateMapping.ContainsKey(id))
                                {
                                    templateMapping.Add(id, elem);
                                }
                            }
                        }
                    }
                    // Recorded only after indexing completes, so the early-return check at the top
                    // is only satisfied by a fully built map.
                    templatePath = path;
                }
                catch (Exception ex)
                {
                    if (logger != null)
                    {
                        logger("[SVG Converter] Generate SVG templates failed: " + ex.Message, LogType.Info);
                        logger(ex.StackTrace, LogType.Trace);
                    }
                }
            }
        }
        #endregion
    }
}
