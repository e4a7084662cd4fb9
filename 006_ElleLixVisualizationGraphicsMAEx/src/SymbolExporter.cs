namespace ElleLix.Visualization.Graphics.MAExporter {
  /// <summary>
  /// The exporter of symbols (any other name). Its export body is not in the repository.
  /// </summary>
  public class SymbolExporter : IExporter {
  }
}
