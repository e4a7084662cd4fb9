namespace ElleLix.Visualization.GraphicLibrary
{
    /// <summary>
    /// Whether a color change animation switches on a boolean or on breakpoints.
    /// </summary>
    public enum aaColorChangeType
    {
        Discrete,
        Analog,

        // The names the colour change editors use.
        Binary = Discrete,
        BooleanTransition = Discrete,
        aaColorChangeColor = Discrete
    }
}
