namespace ElleLix.Visualization.GraphicLibrary
{
    /// <summary>
    /// A symbol placed in a graphic; it holds the elements of the graphic it refers to once that
    /// is loaded.
    /// </summary>
    public class aaEmbeddedSymbol : aaGraphicContainer
    {
        public override aaGraphicElementType Type
        {
            get { return aaGraphicElementType.EmbeddedSymbol; }
        }

        /// <summary>
        /// The reference of the graphic the symbol shows.
        /// </summary>
        public string SymbolReference { get; set; } = string.Empty;

        public aaEmbeddedSymbolLoadState EmbeddedSymbolLoadState { get; set; } = aaEmbeddedSymbolLoadState.Pending;
    }
}
