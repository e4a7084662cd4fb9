namespace ElleLix.Visualization.Graphics.MAExporter {
  /// <summary>
  /// The outcome of a conversion.
  /// </summary>
  public enum ConvertState {
    Succeed,
    Failed
  }
}
