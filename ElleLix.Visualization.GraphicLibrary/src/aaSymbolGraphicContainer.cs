namespace ElleLix.Visualization.GraphicLibrary
{
    /// <summary>
    /// The container of a symbol as the editor shows it; the editor's previews put their
    /// elements in one set to preview mode.
    /// </summary>
    public class aaSymbolGraphicContainer : aaGraphicContainer
    {
    }
}
