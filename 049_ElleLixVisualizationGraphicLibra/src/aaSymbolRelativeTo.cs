namespace ElleLix.Visualization.GraphicLibrary
{
    /// <summary>
    /// The rectangle a popup window is placed relative to. The XY values place it at an offset
    /// from the rectangle's corner.
    /// </summary>
    public enum aaSymbolRelativeTo
    {
        Screen,
        Window,
        ClientArea,
        Element,
        Symbol,
        Mouse,
        ScreenXY,
        WindowXY,
        ClientAreaXY
    }
}
