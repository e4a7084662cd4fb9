namespace ElleLix.Visualization.Graphics.Common
{
    using System.Xml.Linq;

    /// <summary>
    /// Gives the definitions of the graphics a runtime loads, each read once.
    /// </summary>
    public interface IGraphicCacheManager
    {
        /// <summary>
        /// The definition of the graphic in <paramref name="fileName"/>; throws when it cannot be read.
        /// </summary>
        XElement GetGraphic(string fileName);
    }
}
