namespace ElleLix.Visualization.GraphicLibrary
{
    /// <summary>
    /// The pushbutton kind of graphics saved before pushbuttons had actions.
    /// </summary>
    public enum aaPushButtonTypeDeprecated
    {
        Discrete,
        Analog
    }
}
