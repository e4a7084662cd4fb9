namespace ElleLix.Visualization.GraphicLibrary
{
    /// <summary>
    /// What a fill is laid out against: the graphic (it keeps its direction when the element is
    /// turned) or the element (it turns with it).
    /// </summary>
    public enum aaFillOrientation
    {
        FillGraphic,
        FillObject,

        // The name the percent fill preview uses.
        RelativeToScreen = FillGraphic
    }
}
