namespace ElleLix.Visualization.Graphics.MAExporter {
  /// <summary>
  /// The texts the exporter traces.
  /// </summary>
  internal static class DiagnosticsReport {
    internal const string InvalidLocatorIndex = "The element locator index is negative.";
    internal const string InvalidParentLocator = "The parent element locator is null.";
  }
}
