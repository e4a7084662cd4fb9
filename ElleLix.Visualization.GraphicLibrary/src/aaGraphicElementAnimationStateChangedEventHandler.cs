namespace ElleLix.Visualization.GraphicLibrary
{
    /// <summary>
    /// Told that an element got or lost animations, or that their error state changed.
    /// </summary>
    public delegate void aaGraphicElementAnimationStateChangedEventHandler(aaGraphicElement element, aaAnimationsState newState);
}
