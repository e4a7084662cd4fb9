namespace ElleLix.Visualization.GraphicLibrary.CommonControls
{
    /// <summary>
    /// How a check box or radio button is drawn: flat or with a 3-D border.
    /// </summary>
    public enum aaFlatStyle
    {
        Flat,
        ThreeD
    }
}
