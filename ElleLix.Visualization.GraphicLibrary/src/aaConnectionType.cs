namespace ElleLix.Visualization.GraphicLibrary
{
    /// <summary>
    /// How a connector runs between the elements it joins: in one straight segment, or in
    /// horizontal and vertical segments.
    /// </summary>
    public enum aaConnectionType
    {
        Straight,
        Angled
    }
}
