namespace ElleLix.Visualization.Graphics.MAExporter.GraphicElements {
  /// <summary>
  /// Writes a button as the page's "Button" widget.
  /// </summary>
  public class ButtonConverter : ElementConverter {
    public ButtonConverter() : base("Button") {
    }
  }
}
