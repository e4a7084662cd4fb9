// Stand-in for the script engine (ElleLix.QuickScript), which is not part of this repository: the quality of a script value.
namespace ElleLix.QuickScript
{
    /// <summary>
    /// The quality a script value carries; Empty for a value that was never set.
    /// </summary>
    public enum DataQuality
    {
        Empty,
        Good,
        Uncertain,
        Initializing,
        Bad
    }
}
