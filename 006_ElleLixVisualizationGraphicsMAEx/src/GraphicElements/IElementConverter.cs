namespace ElleLix.Visualization.Graphics.MAExporter.GraphicElements {
  /// <summary>
  /// The converter of one element type (Utility.Converters). The conversion is not in the
  /// repository and nothing calls into it, so it declares no members.
  /// </summary>
  public interface IElementConverter {
  }
}
