namespace ElleLix.Visualization.Graphics.MAExporter.GraphicElements {
  /// <summary>
  /// Writes a line as the page's "Line" widget, with its control points.
  /// </summary>
  public class LineConverter : ElementConverter {
    public LineConverter() : base("Line") {
    }

    protected override void WriteShape(ElleLix.Visualization.Graphics.Model.GraphicElement element, System.Xml.Linq.XElement widget) {
      widget.Add(Points(element));
    }
  }
}
