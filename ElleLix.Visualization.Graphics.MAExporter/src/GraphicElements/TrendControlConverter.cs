namespace ElleLix.Visualization.Graphics.MAExporter.GraphicElements {
  /// <summary>
  /// Writes a trend client as the page's "Trend" widget.
  /// </summary>
  public class TrendControlConverter : ElementConverter {
    public TrendControlConverter() : base("Trend") {
    }
  }
}
