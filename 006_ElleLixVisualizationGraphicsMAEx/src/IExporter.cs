namespace ElleLix.Visualization.Graphics.MAExporter {
  /// <summary>
  /// An exporter of one kind of graphic (layout or screen, multiple window, edge screen, symbol),
  /// as ExporterFactory hands it out. The export body is not in the repository and nothing calls
  /// into it, so it declares no members.
  /// </summary>
  public interface IExporter {
  }
}
