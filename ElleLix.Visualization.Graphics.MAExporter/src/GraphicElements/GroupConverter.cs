namespace ElleLix.Visualization.Graphics.MAExporter.GraphicElements {
  /// <summary>
  /// Writes a group (its elements follow inside it) as the page's "Group" widget.
  /// </summary>
  public class GroupConverter : ElementConverter {
    public GroupConverter() : base("Group") {
    }
  }
}
