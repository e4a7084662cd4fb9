namespace ElleLix.Visualization.GraphicLibrary
{
    /// <summary>
    /// What a popup window's start size is taken from: the symbol, the window it was opened from,
    /// or a given width and height.
    /// </summary>
    public enum aaSymbolWindowSize
    {
        RelativeToSymbol,
        RelativeToParent,
        CustomWidthHeight
    }
}
