namespace ElleLix.Visualization.Graphics.MAExporter.GraphicElements {
  /// <summary>
  /// The converter Utility.Converters names for this element type; its conversion is not in the repository.
  /// </summary>
  public class CalendarConverter : IElementConverter {
  }
}
