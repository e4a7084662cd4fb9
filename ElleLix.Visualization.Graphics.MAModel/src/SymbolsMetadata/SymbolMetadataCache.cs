/*
 * Builds a name-to-metadata lookup from the XML file once, on the first GetSymbolMetadata call,
 * and keeps it in a static field for every later call. The host configuration supplies the folder;
 * without a host, a folder or the file, the lookup stays empty and every symbol reports null.
 */
namespace ElleLix.Visualization.Graphics.SymbolsMetadata
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Xml;
    using System.Xml.Linq;
    using ElleLix.Client.HostConfig;

    /// <summary>
    /// The symbol metadata of the application: SymbolsMetadata.xml in the host's SymbolMetadataPath,
    /// <c>&lt;Symbols&gt;&lt;Symbol Name="Tank" DefiningSymbolName="TankGraphic"/&gt;&lt;/Symbols&gt;</c>,
    /// read on first use.
    /// </summary>
    public static class SymbolMetadataCache
    {
        public const string FileName = "SymbolsMetadata.xml";

        /// <summary>
        /// Null until the first lookup; after that, the cached dictionary, even when it is empty.
        /// </summary>
        private static Dictionary<string, SymbolMetadata> symbols;

        /// <summary>
        /// The metadata of the symbol (name case ignored); null when the application has none for it.
        /// </summary>
        public static SymbolMetadata GetSymbolMetadata(string symbolName)
        {
            SymbolMetadata metadata;
            // For example, with "Tank" loaded, "tank" or "TANK" returns its metadata.
            return Symbols().TryGetValue(symbolName, out metadata) ? metadata : null;
        }

        private static Dictionary<string, SymbolMetadata> Symbols()
        {
            if (symbols == null)
            {
                // Ignoring case here is what makes lookups case-insensitive.
                var read = new Dictionary<string, SymbolMetadata>(StringComparer.OrdinalIgnoreCase);
                string folder = HostConfiguration.Instance != null ? HostConfiguration.Instance.GetPath("SymbolMetadataPath") : null;
                string path = folder == null ? null : Path.Combine(folder, FileName);
                if (path != null && File.Exists(path))
                {
                    // A null resolver keeps the reader from fetching external DTDs or entities.
                    using (XmlReader reader = XmlReader.Create(path, new XmlReaderSettings { XmlResolver = null }))
                    {
                        foreach (XElement symbol in XDocument.Load(reader).Root.Elements("Symbol"))
                        {
                            var metadata = new SymbolMetadata((string)symbol.Attribute("Name"), (string)symbol.Attribute("DefiningSymbolName"));
                            // The indexer assignment means a repeated Name replaces the earlier
                            // entry instead of throwing.
                            read[metadata.Name] = metadata;
                        }
                    }
                }

                // This is assigned only after the whole file is read, so an exception while
                // parsing leaves the field null and the next call tries again.
                symbols = read;
            }

            return symbols;
        }
    }
}
