namespace ElleLix.Visualization.Graphics.MAExporter.GraphicElements {
  /// <summary>
  /// Writes an edit box as the page's "Text Box" widget.
  /// </summary>
  public class EditBoxConverter : ElementConverter {
    public EditBoxConverter() : base("Text Box") {
    }
  }
}
