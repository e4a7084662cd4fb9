namespace ElleLix.Visualization.GraphicLibrary
{
    /// <summary>
    /// What a click or drag on a designer panel does.
    /// </summary>
    public enum ZoomMode
    {
        None,
        ZoomIn,
        ZoomOut,
        ZoomAreaDragMode,
        PanDragMode
    }
}
