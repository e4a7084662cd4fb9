using System;
using System.Collections.Concurrent;

namespace ElleLix.Visualization.SymbolsMetadata
{
    /// <summary>
    /// The metadata of the application's symbols, by symbol name (without case), as the application adds it.
    /// </summary>
    public static class SymbolMetadataCache
    {
        private static readonly ConcurrentDictionary<string, SymbolMetadata> Cache =
            new ConcurrentDictionary<string, SymbolMetadata>(StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// Adds or replaces the metadata of the symbol.
        /// </summary>
        public static void AddSymbolMetadata(string symbolName, SymbolMetadata symbolMetadata)
        {
            Cache[symbolName] = symbolMetadata;
        }

        /// <summary>
        /// The metadata of the symbol; null when there is none.
        /// </summary>
        public static SymbolMetadata GetSymbolMetadata(string symbolName)
        {
            SymbolMetadata symbolMetadata;
            return symbolName != null && Cache.TryGetValue(symbolName, out symbolMetadata) ? symbolMetadata : null;
        }
    }
}
