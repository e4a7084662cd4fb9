namespace ElleLix.Visualization.Graphics.MAExporter {
  /// <summary>
  /// The exporter of multiple windows ("MultiWindow::", "MultiWindow!", "Window::", "Window!"). It exports the display the name gives.
  /// </summary>
  public class MultipleWindowExporter : DisplayExporter {
  }
}
