namespace ElleLix.Visualization.GraphicLibrary
{
    /// <summary>
    /// The size of a rectangle line cap, from the smallest to the largest.
    /// </summary>
    public enum aaLineCapSize : byte
    {
        Size1,
        Size2,
        Size3,
        Size4,
        Size5,
        Size6,
        Size7,
        Size8,
        Size9
    }
}
