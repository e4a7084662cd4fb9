namespace ElleLix.Visualization.Graphics.MAExporter.Exceptions {
  /// <summary>
  /// A hash of the exporter's output could not be made.
  /// </summary>
  public class EncryptFailsException : System.Exception {
    public EncryptFailsException(string message) : base(message) {
    }
  }
}
