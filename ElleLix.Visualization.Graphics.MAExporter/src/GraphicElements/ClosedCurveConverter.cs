namespace ElleLix.Visualization.Graphics.MAExporter.GraphicElements {
  /// <summary>
  /// Writes a closed curve as the page's "ClosedCurve" widget, with its control points.
  /// </summary>
  public class ClosedCurveConverter : ElementConverter {
    public ClosedCurveConverter() : base("ClosedCurve") {
    }

    protected override void WriteShape(ElleLix.Visualization.Graphics.Model.GraphicElement element, System.Xml.Linq.XElement widget) {
      widget.Add(Points(element));
    }
  }
}
