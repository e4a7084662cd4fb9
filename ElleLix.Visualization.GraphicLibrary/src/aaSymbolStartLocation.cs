namespace ElleLix.Visualization.GraphicLibrary
{
    /// <summary>
    /// Where a popup window opens on the rectangle it is placed relative to: centered, outside
    /// one side of it (Above, Below, LeftOf, RightOf), or inside it against a side or corner.
    /// The first five are the choices of a show symbol animation (the editor offers them in this
    /// order): its top-left corner, its centre, left of it, its bottom-left corner, or at the
    /// mouse cursor.
    /// </summary>
    public enum aaSymbolStartLocation
    {
        TopLeft,
        Center,
        Left,
        BottomLeft,
        Cursor,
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
