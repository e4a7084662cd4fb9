namespace ElleLix.Visualization.Graphics.MAExporter.GraphicElements {
  /// <summary>
  /// Writes a calendar as the page's "Calendar" widget.
  /// </summary>
  public class CalendarConverter : ElementConverter {
    public CalendarConverter() : base("Calendar") {
    }
  }
}
