namespace ElleLix.Visualization.Graphics.MAModel
{
    using ElleLix.Visualization.Graphics.Model;

    /// <summary>
    /// A request of a graphic to show a symbol: the symbol and the display asking.
    /// </summary>
    public class DisplayInfo
    {
        public DisplayInfo(string symbolName, GraphicContainer graphicContainer)
        {
            this.SymbolName = symbolName;
            var display = graphicContainer.RootContainer as DisplayContainer;
            this.SourceSymbolReferenceName = display != null ? display.SymbolReferenceName : null;
        }

        public string SymbolName { get; }

        public string SourceSymbolReferenceName { get; }
    }
}
