namespace ElleLix.Visualization.Graphics.MAExporter.GraphicElements {
  /// <summary>
  /// Writes an image as the page's "Linked Picture" widget.
  /// </summary>
  public class ImageConverter : ElementConverter {
    public ImageConverter() : base("Linked Picture") {
    }
  }
}
