namespace ElleLix.Visualization.GraphicLibrary
{
    /// <summary>
    /// Where on a slider the mouse holds it while it is dragged: its start (top or left), its
    /// centre, its end, or where the mouse went down.
    /// </summary>
    public enum aaSliderCursorAnchorType
    {
        NotDefined,
        Start,
        Center,
        End
    }
}
