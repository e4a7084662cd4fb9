namespace ElleLix.Visualization.GraphicLibrary
{
    /// <summary>
    /// What a touch does: interact with the element under it, or (on empty canvas) pan and zoom
    /// the whole graphic.
    /// </summary>
    public enum InteractionMode
    {
        Interaction,
        System
    }
}
