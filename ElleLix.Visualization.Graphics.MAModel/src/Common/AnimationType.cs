namespace ElleLix.Visualization.Graphics.Common
{
    /// <summary>
    /// The kinds of animation an element of a graphic can carry.
    /// </summary>
    public enum AnimationType
    {
        ValueDisplay,
        UserInput,
        PushButton,
        Visibility,
        Point,
        TrendPen,
        WCC,
        Custom,

        /// <summary>A path animation: it moves the element along a path the graphic draws.</summary>
        Path,
    }
}
