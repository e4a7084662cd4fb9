namespace ElleLix.Visualization.Graphics.MAExporter {
  /// <summary>
  /// The exporter of edge screens ("HMI!"). Its export body is not in the repository.
  /// </summary>
  public class EdgeScreenExporter : IExporter {
  }
}
