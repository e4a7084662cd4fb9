namespace ElleLix.Visualization.Graphics.MAExporter.GraphicElements {
  /// <summary>
  /// Writes a list box as the page's "List box" widget.
  /// </summary>
  public class ListBoxConverter : ElementConverter {
    public ListBoxConverter() : base("List box") {
    }
  }
}
