namespace ElleLix.Visualization.GraphicLibrary
{
    /// <summary>
    /// What a popup window's start size is taken from: the symbol, the window it was opened from,
    /// or a given width and height. The first three are the choices of a show symbol animation
    /// (the editor offers them in this order): a percentage of the symbol's size, a percentage
    /// of what it opens relative to, or a given width and height.
    /// </summary>
    public enum aaSymbolWindowSize
    {
        Container,
        ContainerPercent,
        DynamicSize,
        RelativeToSymbol,
        RelativeToParent,
        CustomWidthHeight
    }
}
