namespace ElleLix.Visualization.Graphics.MAExporter.GraphicElements {
  /// <summary>
  /// Writes a chord as the page's "Chord" widget, with the angles it spans.
  /// </summary>
  public class ChordConverter : ElementConverter {
    public ChordConverter() : base("Chord") {
    }

    protected override void WriteShape(ElleLix.Visualization.Graphics.Model.GraphicElement element, System.Xml.Linq.XElement widget) {
      widget.Add(Angles(element));
    }
  }
}
