namespace ElleLix.Visualization.GraphicLibrary
{
    /// <summary>
    /// The animation state of an element as its container shows it.
    /// </summary>
    public enum aaAnimationsState
    {
        NoAnimations,
        Animations,
        AnimationsWithErrors
    }
}
