namespace ElleLix.Visualization.Graphics.MAExporter.GraphicElements {
  /// <summary>
  /// Writes an ellipse as the page's "Ellipse" widget.
  /// </summary>
  public class EllipseConverter : ElementConverter {
    public EllipseConverter() : base("Ellipse") {
    }
  }
}
