namespace ElleLix.Visualization.GraphicLibrary
{
    /// <summary>
    /// The rectangle a popup window is placed relative to. The XY values place it at an offset
    /// from the rectangle's corner. The first five are the choices of a show symbol animation
    /// (the editor offers them in this order): the whole desktop, the application's window, the
    /// window the element is in, the symbol the element is in, or the visual hosting it.
    /// </summary>
    public enum aaSymbolRelativeTo
    {
        All,
        ApplicationWindow,
        ParentWindow,
        Symbol,
        XamlVisual,
        Screen,
        Window,
        ClientArea,
        Element,
        Mouse,
        ScreenXY,
        WindowXY,
        ClientAreaXY
    }
}
