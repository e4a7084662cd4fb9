namespace ElleLix.Visualization.Graphics.MAExporter.GraphicElements {
  /// <summary>
  /// Writes a rounded rectangle as the page's "RoundedRectangle" widget.
  /// </summary>
  public class RoundRectangleConverter : ElementConverter {
    public RoundRectangleConverter() : base("RoundedRectangle") {
    }
  }
}
