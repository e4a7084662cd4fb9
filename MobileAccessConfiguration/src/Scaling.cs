/*
 * Declares three scaling modes as an integer-backed enum.
 */
namespace MobileAccessConfiguration
{
    //
    // ScalingMode constants
    //
    public enum Scaling
    {
        /// <summary>
        /// Explicit values make each mode cast to 0, 1 or 2.
        /// </summary>
        NONE = 0, AUTO = 1, FULLSCREEN = 2
    }
}
