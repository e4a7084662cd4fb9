namespace ElleLix.Visualization.Graphics.MAExporter {
  /// <summary>
  /// An exporter of one kind of graphic (layout or screen, multiple window, edge screen, symbol),
  /// as ExporterFactory hands it out.
  /// </summary>
  public interface IExporter {
    /// <summary>
    /// Converts the graphic <paramref name="instanceAndSymbolName"/> names into the contents of the
    /// mobile-access files: its XML, task (.msrc) and page (.hsma).
    /// </summary>
    ConverterOutput Export(string instanceAndSymbolName);
  }
}
