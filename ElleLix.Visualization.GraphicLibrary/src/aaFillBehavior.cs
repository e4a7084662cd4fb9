namespace ElleLix.Visualization.GraphicLibrary
{
    /// <summary>
    /// Which percent fills of an element are painted: none (all filled), the horizontal one, the
    /// vertical one, or both (the filled part is where both are filled).
    /// </summary>
    public enum aaFillBehavior
    {
        None,
        Horizontal,
        Vertical,
        Both
    }
}
