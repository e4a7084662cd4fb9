namespace ElleLix.Visualization.Graphics.MAExporter.GraphicElements {
  /// <summary>
  /// Writes an HTML5 widget as the page's "Custom Widget" widget.
  /// </summary>
  public class HTMLWidgetConverter : ElementConverter {
    public HTMLWidgetConverter() : base("Custom Widget") {
    }
  }
}
