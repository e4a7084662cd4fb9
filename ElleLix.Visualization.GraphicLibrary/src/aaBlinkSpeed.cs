namespace ElleLix.Visualization.GraphicLibrary
{
    /// <summary>
    /// How fast a blinking element blinks.
    /// </summary>
    public enum aaBlinkSpeed
    {
        Slow,
        Medium,
        Fast
    }
}
