namespace ElleLix.Visualization.Graphics.MAExporter.GraphicElements {
  /// <summary>
  /// Writes a trend pen as the page's "TrendPen" widget.
  /// </summary>
  public class TrendPenConverter : ElementConverter {
    public TrendPenConverter() : base("TrendPen") {
    }
  }
}
