namespace ElleLix.Visualization.Graphics.MAExporter {
  /// <summary>
  /// The compatibility rules of one element type (Utility.Compatibilities). The rules are not in
  /// the repository and nothing calls into them, so it declares no members.
  /// </summary>
  public interface ICompatibility {
  }
}
