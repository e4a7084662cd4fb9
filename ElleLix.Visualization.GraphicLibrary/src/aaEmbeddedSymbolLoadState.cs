namespace ElleLix.Visualization.GraphicLibrary
{
    /// <summary>
    /// How loading the graphic behind an embedded symbol went.
    /// </summary>
    public enum aaEmbeddedSymbolLoadState
    {
        Pending,
        SymbolLoaded,
        SymbolLoadedEmpty,
        SymbolNotFound,
        SymbolHasCircularReference
    }
}
