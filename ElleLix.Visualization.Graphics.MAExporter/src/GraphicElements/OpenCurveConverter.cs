namespace ElleLix.Visualization.Graphics.MAExporter.GraphicElements {
  /// <summary>
  /// Writes an open curve as the page's "OpenCurve" widget, with its control points.
  /// </summary>
  public class OpenCurveConverter : ElementConverter {
    public OpenCurveConverter() : base("OpenCurve") {
    }

    protected override void WriteShape(ElleLix.Visualization.Graphics.Model.GraphicElement element, System.Xml.Linq.XElement widget) {
      widget.Add(Points(element));
    }
  }
}
