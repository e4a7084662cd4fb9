namespace ElleLix.Visualization.Graphics.MAExporter.GraphicElements {
  /// <summary>
  /// Writes a pie as the page's "Pie" widget, with the angles it spans.
  /// </summary>
  public class PieConverter : ElementConverter {
    public PieConverter() : base("Pie") {
    }

    protected override void WriteShape(ElleLix.Visualization.Graphics.Model.GraphicElement element, System.Xml.Linq.XElement widget) {
      widget.Add(Angles(element));
    }
  }
}
