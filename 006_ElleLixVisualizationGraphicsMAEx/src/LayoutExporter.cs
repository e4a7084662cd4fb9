namespace ElleLix.Visualization.Graphics.MAExporter {
  /// <summary>
  /// The exporter of layouts and screens ("Layout::", "Screen::", "Layout!", "Screen!"). Its export body is not in the repository.
  /// </summary>
  public class LayoutExporter : IExporter {
  }
}
