namespace ElleLix.Visualization.Graphics.MAExporter.GraphicElements {
  /// <summary>
  /// Writes a path as the page's "Path" widget, with its control points.
  /// </summary>
  public class PathConverter : ElementConverter {
    public PathConverter() : base("Path") {
    }

    protected override void WriteShape(ElleLix.Visualization.Graphics.Model.GraphicElement element, System.Xml.Linq.XElement widget) {
      widget.Add(Points(element));
    }
  }
}
