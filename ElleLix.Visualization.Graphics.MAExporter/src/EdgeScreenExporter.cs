namespace ElleLix.Visualization.Graphics.MAExporter {
  /// <summary>
  /// The exporter of edge screens ("HMI!"). It exports the display the name gives.
  /// </summary>
  public class EdgeScreenExporter : DisplayExporter {
  }
}
