namespace ElleLix.Visualization.Graphics.MAExporter.GraphicElements {
  /// <summary>
  /// Writes a check box as the page's "Check Box" widget.
  /// </summary>
  public class CheckBoxConverter : ElementConverter {
    public CheckBoxConverter() : base("Check Box") {
    }
  }
}
