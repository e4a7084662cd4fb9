namespace ElleLix.Visualization.Graphics.MAExporter {
  /// <summary>
  /// The compatibility rules Utility.Compatibilities names for this element type; they are not in the repository.
  /// </summary>
  public class TextCompatibility : ICompatibility {
  }
}
