namespace ElleLix.Visualization.Graphics.MAExporter {
  /// <summary>
  /// The exporter of symbols (any other name). It exports the display the name gives.
  /// </summary>
  public class SymbolExporter : DisplayExporter {
  }
}
