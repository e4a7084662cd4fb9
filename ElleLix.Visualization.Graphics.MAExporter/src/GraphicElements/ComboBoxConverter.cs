namespace ElleLix.Visualization.Graphics.MAExporter.GraphicElements {
  /// <summary>
  /// Writes a combo box as the page's "Combo Box" widget.
  /// </summary>
  public class ComboBoxConverter : ElementConverter {
    public ComboBoxConverter() : base("Combo Box") {
    }
  }
}
