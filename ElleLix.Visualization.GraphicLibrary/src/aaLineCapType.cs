namespace ElleLix.Visualization.GraphicLibrary
{
    /// <summary>
    /// The end of a line; the values are those of System.Drawing's LineCap.
    /// </summary>
    public enum aaLineCapType
    {
        Flat = 0,
        Square = 1,
        Round = 2,
        Triangle = 3,
        SquareAnchor = 17,
        RoundAnchor = 18,
        DiamondAnchor = 19,
        ArrowAnchor = 20
    }
}
