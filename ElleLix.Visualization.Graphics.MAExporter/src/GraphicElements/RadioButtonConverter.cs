namespace ElleLix.Visualization.Graphics.MAExporter.GraphicElements {
  /// <summary>
  /// Writes a radio button group as the page's "Radio button" widget.
  /// </summary>
  public class RadioButtonConverter : ElementConverter {
    public RadioButtonConverter() : base("Radio button") {
    }
  }
}
