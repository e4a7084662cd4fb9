namespace ElleLix.Visualization.GraphicLibrary
{
    /// <summary>
    /// How a texture fills an area: repeated, or stretched over it.
    /// </summary>
    public enum aaWrapMode
    {
        Tile,
        Stretch
    }
}
