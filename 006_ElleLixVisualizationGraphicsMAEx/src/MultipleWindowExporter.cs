namespace ElleLix.Visualization.Graphics.MAExporter {
  /// <summary>
  /// The exporter of multiple windows ("MultiWindow::", "MultiWindow!", "Window::", "Window!"). Its export body is not in the repository.
  /// </summary>
  public class MultipleWindowExporter : IExporter {
  }
}
