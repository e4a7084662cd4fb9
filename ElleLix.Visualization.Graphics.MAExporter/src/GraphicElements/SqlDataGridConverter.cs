namespace ElleLix.Visualization.Graphics.MAExporter.GraphicElements {
  /// <summary>
  /// Writes a SQL data grid as the page's "Grid" widget.
  /// </summary>
  public class SqlDataGridConverter : ElementConverter {
    public SqlDataGridConverter() : base("Grid") {
    }
  }
}
