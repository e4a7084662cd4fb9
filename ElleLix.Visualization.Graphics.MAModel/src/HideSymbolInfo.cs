namespace ElleLix.Visualization.Graphics.MAModel
{
    /// <summary>
    /// A request of a graphic to close a symbol it showed.
    /// </summary>
    public class HideSymbolInfo
    {
        public HideSymbolInfo(string symbolName)
        {
            this.SymbolName = symbolName;
        }

        public string SymbolName { get; }
    }
}
