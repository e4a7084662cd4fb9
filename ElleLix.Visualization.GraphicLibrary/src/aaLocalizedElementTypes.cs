namespace ElleLix.Visualization.GraphicLibrary
{
    /// <summary>
    /// The parts of an element that hold translated text.
    /// </summary>
    public enum aaLocalizedElementTypes
    {
        ElementFont,
        ToolTipAnimation,
        ValueDisplayAnimation,
        UserInputAnimation,
        PushButtonAnimation,
        WellKnownClientControl
    }
}
