namespace ElleLix.Visualization.Graphics.MAExporter.GraphicElements {
  /// <summary>
  /// The converter of one element type (Utility.Converters).
  /// </summary>
  public interface IElementConverter {
    /// <summary>
    /// The element's widget in the page; the expressions of its animations are marked, and so
    /// subscribed, through <paramref name="locator"/>, the element's place in the display.
    /// </summary>
    System.Xml.Linq.XElement Convert(ElleLix.Visualization.Graphics.Model.GraphicElement element, ElementLocator locator);
  }
}
