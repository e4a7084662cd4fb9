namespace ElleLix.Visualization.GraphicLibrary
{
    /// <summary>
    /// Whether an animation is switched on.
    /// </summary>
    public enum aaAnimationState
    {
        Inactive,
        Active,
        Enabled
    }
}
