namespace ElleLix.Visualization.Graphics.MAExporter.GraphicElements {
  /// <summary>
  /// Writes an alarm client as the page's "Alarm Event" widget.
  /// </summary>
  public class AlarmControlConverter : ElementConverter {
    public AlarmControlConverter() : base("Alarm Event") {
    }
  }
}
