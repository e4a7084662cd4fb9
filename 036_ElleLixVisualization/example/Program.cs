namespace GraphicEditorHostExample
{
    using System;
    using System.IO;
    using System.Windows.Forms;
    using ElleLix.Configuration;
    using ElleLix.IDE.Extensibility;
    using ElleLix.Visualization.GraphicEditor;
    using ElleLix.Visualization.GraphicFileDBManager.GraphicConfiguration;
    using ElleLix.Visualization.GraphicFileDBProvider.Interfaces;
    using ElleLix.Visualization.GraphicLibrary;
    using GalaxyProxy;

    /// <summary>
    /// The IDE's part: opens a symbol of a graphic repository folder in the graphic editor, with
    /// the IDE's site over the folder's configuration.
    /// </summary>
    public static class Program
    {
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
            if (configuration.GObjectDB == null || !configuration.GObjectDB.GetItemDataFromName(args[1], out symbol))
            {
                Console.WriteLine("Symbol {0} is not in {1}.", args[1], args[0]);
                return 1;
            }
            aaGraphicContainer graphic = new aaGraphicContainer { Name = symbol.Name };
            using (MemoryStream definition = new MemoryStream(configuration.GObjectDB.GetItemDefinition(symbol.Id)))
            {
                aaEmbeddedSymbol.LoadDefinition(graphic, definition, null);
            }
            GalaxyServices services = new GalaxyServices();
            services.Add(typeof(IGraphicEditorSite), new EditorSite(configuration));
            Application.Run(new aaGraphicEditorForm(graphic) { Services = services });
            return 0;
        }
    }
}
