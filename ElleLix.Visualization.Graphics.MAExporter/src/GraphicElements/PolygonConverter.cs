namespace ElleLix.Visualization.Graphics.MAExporter.GraphicElements {
  /// <summary>
  /// Writes a polygon as the page's "ClosedPoligon" widget, with its control points.
  /// </summary>
  public class PolygonConverter : ElementConverter {
    public PolygonConverter() : base("ClosedPoligon") {
    }

    protected override void WriteShape(ElleLix.Visualization.Graphics.Model.GraphicElement element, System.Xml.Linq.XElement widget) {
      widget.Add(Points(element));
    }
  }
}
