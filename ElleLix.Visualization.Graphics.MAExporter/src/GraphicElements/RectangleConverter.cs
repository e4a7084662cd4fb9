namespace ElleLix.Visualization.Graphics.MAExporter.GraphicElements {
  /// <summary>
  /// Writes a rectangle as the page's "Rectangle" widget.
  /// </summary>
  public class RectangleConverter : ElementConverter {
    public RectangleConverter() : base("Rectangle") {
    }
  }
}
