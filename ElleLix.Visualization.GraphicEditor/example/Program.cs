/*
 * Opens one symbol of a repository folder in the graphic editor. Main looks the symbol up in the
 * folder's configuration and registers the editor site, a galaxy read from the folder's
 * Galaxy.objects file and a browser over that galaxy as services. It builds a design-time symbol
 * container on a host that also holds the named styles from the configuration's galaxy data, then
 * loads the symbol's stored definition into it. Main returns 2 for too few arguments, 1 when the
 * symbol is not found, and 0 once the editor form closes.
 */
namespace GraphicEditorHostExample
{
    using System;
    using System.IO;
    using System.Windows.Forms;
    using System.Xml;
    using ElleLix.Configuration;
    using ElleLix.Core;
    using ElleLix.IDE.Extensibility;
    using ElleLix.IDE.GalaxyBrowser.Common;
    using ElleLix.IDE.GalaxyBrowser.Public;
    using ElleLix.Visualization.GraphicEditor;
    using ElleLix.Visualization.GraphicFileDBManager.GraphicConfiguration;
    using ElleLix.Visualization.GraphicFileDBProvider.Interfaces;
    using ElleLix.Visualization.GraphicLibrary;
    using ElleLix.Visualization.GraphicLibraryInternal;
    using GalaxyProxy;

    /// <summary>
    /// The IDE's part: opens a symbol of a graphic repository folder in the graphic editor, with
    /// the IDE's site over the folder's configuration.
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// Answers the editor's service requests: IGalaxyConfiguration gets the folder's
        /// configuration manager, and every other type gets null.
        /// </summary>
        private class EditorSite : IGraphicEditorSite
        {
            private readonly ConfigurationManager m_configuration;

            public EditorSite(ConfigurationManager configuration)
            {
                m_configuration = configuration;
            }

            public object GetService(Type serviceType)
            {
                return serviceType == typeof(IGalaxyConfiguration) ? m_configuration : null;
            }
        }

        /// <summary>
        /// The galaxy's objects, one a line: the tag name, the hierarchical name and the names of
        /// its attributes; and its client controls, a line "ClientControl:name", the control's
        /// assembly file (in the platform's RootPath) and its type.
        /// </summary>
        private static GalaxyRepository ReadGalaxy(string file)
        {
            GalaxyRepository galaxy = new GalaxyRepository();
            // A missing file gives an empty galaxy rather than an error.
            foreach (string line in File.Exists(file) ? File.ReadAllLines(file) : new string[0])
            {
                // Runs of spaces count as one separator, so no name can hold a space.
                string[] parts = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                // Blank lines and lines with a single field are skipped.
                if (parts.Length < 2)
                    continue;
                // A ClientControl line with other than three fields falls through, and is read as
                // an object whose tag name is "ClientControl:name".
                if (parts[0].StartsWith("ClientControl:", StringComparison.Ordinal) && parts.Length == 3)
                {
                    MemoryStream definition = new MemoryStream();
                    // The definition is three length-prefixed strings: the assembly file, the
                    // type, then an empty string. Disposing the writer closes the stream, but
                    // ToArray still returns the written bytes.
                    using (BinaryWriter writer = new BinaryWriter(definition))
                    {
                        writer.Write(parts[1]);
                        writer.Write(parts[2]);
                        writer.Write(string.Empty);
                    }
                    // The control's name is the text after the first colon, so
                    // "ClientControl:Gauge" gives "Gauge".
                    galaxy.AddVisualElement("ClientControl", parts[0].Substring(parts[0].IndexOf(':') + 1), null, definition.ToArray());
                    continue;
                }
                GalaxyObject galaxyObject = galaxy.AddObject(parts[0], parts[1], null);
                // Fields from the third on are attributes, each a configuration double starting at
                // 0.0.
                for (int i = 2; i < parts.Length; i++)
                    galaxyObject.AddAttribute(parts[i], 0.0, MxDataType.MxDouble, MxAttributeCategory.Cfg);
            }
            return galaxy;
        }

        /// <summary>
        /// The galaxy's named styles, kept as the galaxy's data "NamedStyles" (a NamedStyles
        /// element with a NamedStyle a style: its Id and Name, a LineWeight and LinePattern where
        /// it sets them, and FillColor, LineColor and TextColor elements in the form of a fill
        /// style, e.g. FillType="Solid" Color="Red").
        /// </summary>
        private static aaGlobalNamedStyleCollectionInfo ReadNamedStyles(IGalaxyConfiguration configuration)
        {
            aaGlobalNamedStyleCollectionInfo namedStyles = new aaGlobalNamedStyleCollectionInfo();
            byte[] data = configuration.GetGalaxyData("NamedStyles");
            if (data == null)
                return namedStyles;
            // With no resolver, loading fetches no external resources the XML refers to.
            XmlDocument doc = new XmlDocument { XmlResolver = null };
            doc.Load(new MemoryStream(data));
            foreach (XmlElement node in doc.DocumentElement.SelectNodes("NamedStyle"))
            {
                // ushort.Parse throws on a missing Id or one outside 0 to 65535, such as 70000,
                // which stops the whole load.
                aaNamedStyleInfo namedStyle = new aaNamedStyleInfo { Id = ushort.Parse(node.GetAttribute("Id")), Name = node.GetAttribute("Name") };
                namedStyle.FillColor = ReadFillStyle(node["FillColor"]);
                namedStyle.LineColor = ReadFillStyle(node["LineColor"]);
                // The TextColor element fills the style's TextStyle.
                namedStyle.TextStyle = ReadFillStyle(node["TextColor"]);
                if (node.HasAttribute("LineWeight"))
                    namedStyle.LineWeight = float.Parse(node.GetAttribute("LineWeight"), System.Globalization.CultureInfo.InvariantCulture);
                if (node.HasAttribute("LinePattern"))
                    namedStyle.LinePattern = (aaLinePattern)Enum.Parse(typeof(aaLinePattern), node.GetAttribute("LinePattern"), true);
                namedStyles.Add(namedStyle);
            }
            return namedStyles;
        }

        /// <summary>
        /// A missing element gives null and leaves that colour unset; otherwise the fill style
        /// loads itself at the current graphic version.
        /// </summary>
        private static aaFillStyle ReadFillStyle(XmlElement node)
        {
            if (node == null)
                return null;
            aaFillStyle fillStyle = new aaFillStyle();
            fillStyle.Load(node, aaGraphicElement.CurrentGraphicVersion);
            return fillStyle;
        }

        /// <summary>
        /// Windows Forms needs a single-threaded apartment on the UI thread.
        /// </summary>
        [STAThread]
        public static int Main(string[] args)
        {
            if (args.Length < 2)
            {
                Console.WriteLine("GraphicEditorHostExample <repository folder> <symbol>");
                return 2;
            }
            ConfigurationManager configuration = new ConfigurationManager("Galaxy", args[0], 0, 0, 0);
            IGObjectItem symbol;
            // A missing object database and an unknown symbol name both end with exit code 1.
            if (configuration.GObjectDB == null || !configuration.GObjectDB.GetItemDataFromName(args[1], out symbol))
            {
                Console.WriteLine("Symbol {0} is not in {1}.", args[1], args[0]);
                return 1;
            }
            GalaxyServices services = new GalaxyServices();
            services.Add(typeof(IGraphicEditorSite), new EditorSite(configuration));
            GalaxyRepository galaxy = ReadGalaxy(Path.Combine(args[0], "Galaxy.objects"));
            // The same galaxy serves both as configuration and as graphics.
            services.Add(typeof(IaaGalaxyConfiguration), galaxy);
            services.Add(typeof(IaaGalaxyGraphics), galaxy);
            services.Add(typeof(IGalaxyBrowser), new GalaxyBrowser(galaxy));
            // The symbol is edited with the galaxy's graphics and named styles.
            aaGraphicContainerHost host = new aaGraphicContainerHost(services, ReadNamedStyles(configuration));
            aaSymbolDisplayContainerBase graphic = new aaSymbolDisplayContainerBase { Name = symbol.Name, GraphicContainerHost = host, DesignMode = aaDesignMode.DesignTime };
            // The definition is looked up by the symbol's Id, and its stream is disposed as soon
            // as it has been loaded.
            using (MemoryStream definition = new MemoryStream(configuration.GObjectDB.GetItemDefinition(symbol.Id)))
            {
                aaEmbeddedSymbol.LoadDefinition(graphic, definition, host);
            }
            // Blocks until the editor form closes.
            Application.Run(new aaGraphicEditorForm(graphic) { Services = services });
            return 0;
        }
    }
}
