namespace ElleLix.Visualization.Graphics.MAExporter.GraphicElements {
  /// <summary>
  /// Writes an arc as the page's "Arc" widget, with the angles it spans.
  /// </summary>
  public class ArcConverter : ElementConverter {
    public ArcConverter() : base("Arc") {
    }

    protected override void WriteShape(ElleLix.Visualization.Graphics.Model.GraphicElement element, System.Xml.Linq.XElement widget) {
      widget.Add(Angles(element));
    }
  }
}
