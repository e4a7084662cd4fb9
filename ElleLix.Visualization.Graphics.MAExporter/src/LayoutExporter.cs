namespace ElleLix.Visualization.Graphics.MAExporter {
  /// <summary>
  /// The exporter of layouts and screens ("Layout::", "Screen::", "Layout!", "Screen!"). It exports the display the name gives.
  /// </summary>
  public class LayoutExporter : DisplayExporter {
  }
}
