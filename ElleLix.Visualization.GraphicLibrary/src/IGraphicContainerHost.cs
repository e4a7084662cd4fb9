namespace ElleLix.Visualization.GraphicLibrary
{
    using System.IO;
    using ElleLix.Visualization.GraphicLibraryInternal;

    /// <summary>
    /// The program that hosts graphics: it offers its services to them and hands out the
    /// graphics and client controls they embed.
    /// </summary>
    public interface IGraphicContainerHost
    {
        IaaServices Services { get; }

        /// <summary>
        /// The stored form of a symbol, with the references of the elements it embeds; null when
        /// the host has no such symbol.
        /// </summary>
        Stream GetGraphic(aaVisualElementReference visualElementReference,
            out aaVisualElementReference[] embeddedVisualElementReferences, out aaSymbolInfo symbolInfo);

        bool GetClientControl(aaVisualElementReference visualElementReference,
            out string assemblyName, out string controlType, out string vendorName);
    }
}
