namespace ElleLix.Visualization.Graphics.MAExporter.GraphicElements {
  /// <summary>
  /// Writes a simple text as the page's "Text" widget, with its caption.
  /// </summary>
  public class TextConverter : ElementConverter {
    public TextConverter() : base("Text") {
    }

    protected override void WriteShape(ElleLix.Visualization.Graphics.Model.GraphicElement element, System.Xml.Linq.XElement widget) {
      widget.Add(Caption(element));
    }
  }
}
