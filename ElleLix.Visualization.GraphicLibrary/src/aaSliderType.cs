namespace ElleLix.Visualization.GraphicLibrary
{
    /// <summary>
    /// The axis a slider moves along.
    /// </summary>
    public enum aaSliderType
    {
        Horizontal,
        Vertical
    }
}
