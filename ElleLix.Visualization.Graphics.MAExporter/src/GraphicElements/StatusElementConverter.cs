namespace ElleLix.Visualization.Graphics.MAExporter.GraphicElements {
  /// <summary>
  /// Writes a status element as the page's "Status" widget.
  /// </summary>
  public class StatusElementConverter : ElementConverter {
    public StatusElementConverter() : base("Status") {
    }
  }
}
