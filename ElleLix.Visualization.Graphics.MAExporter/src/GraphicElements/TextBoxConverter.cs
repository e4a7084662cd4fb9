namespace ElleLix.Visualization.Graphics.MAExporter.GraphicElements {
  /// <summary>
  /// Writes a text as the page's "Text" widget, with its caption.
  /// </summary>
  public class TextBoxConverter : ElementConverter {
    public TextBoxConverter() : base("Text") {
    }

    protected override void WriteShape(ElleLix.Visualization.Graphics.Model.GraphicElement element, System.Xml.Linq.XElement widget) {
      widget.Add(Caption(element));
    }
  }
}
