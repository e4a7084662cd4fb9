namespace ElleLix.Visualization.Graphics.MAExporter.GraphicElements {
  /// <summary>
  /// Writes an embedded symbol (its elements follow inside it) as the page's "Group" widget.
  /// </summary>
  public class EmbeddedSymbolConverter : ElementConverter {
    public EmbeddedSymbolConverter() : base("Group") {
    }
  }
}
