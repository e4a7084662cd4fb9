namespace ElleLix.Visualization.Graphics.MAExporter.GraphicElements {
  /// <summary>
  /// Writes a polyline as the page's "OpenPoligon" widget, with its control points.
  /// </summary>
  public class PolylineConverter : ElementConverter {
    public PolylineConverter() : base("OpenPoligon") {
    }

    protected override void WriteShape(ElleLix.Visualization.Graphics.Model.GraphicElement element, System.Xml.Linq.XElement widget) {
      widget.Add(Points(element));
    }
  }
}
