namespace ElleLix.Visualization.Graphics.MAExporter.GraphicElements {
  /// <summary>
  /// Writes a date and time picker as the page's "DateTimePicker" widget.
  /// </summary>
  public class DateTimePickerConverter : ElementConverter {
    public DateTimePickerConverter() : base("DateTimePicker") {
    }
  }
}
