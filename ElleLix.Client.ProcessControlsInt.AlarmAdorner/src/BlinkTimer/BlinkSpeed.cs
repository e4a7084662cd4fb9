namespace ElleLix.Services.BlinkTimer
{
    /// <summary>
    /// How fast something blinks; None does not blink.
    /// </summary>
    public enum BlinkSpeed
    {
        None,
        Slow,
        Medium,
        Fast
    }
}
