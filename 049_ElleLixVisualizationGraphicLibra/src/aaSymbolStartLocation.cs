namespace ElleLix.Visualization.GraphicLibrary
{
    /// <summary>
    /// Where a popup window opens on the rectangle it is placed relative to: centered, outside
    /// one side of it (Above, Below, LeftOf, RightOf), or inside it against a side or corner.
    /// </summary>
    public enum aaSymbolStartLocation
    {
        Center,
        AboveParent,
        BelowParent,
        LeftOfParent,
        RightOfParent,
        TopParent,
        BottomParent,
        LeftParent,
        RightParent,
        TopLeftParent,
        TopRightParent,
        BottomLeftParent,
        BottomRightParent
    }
}
