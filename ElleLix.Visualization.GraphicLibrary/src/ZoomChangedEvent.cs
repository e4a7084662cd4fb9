namespace ElleLix.Visualization.GraphicLibrary
{
    /// <summary>
    /// Told that a designer panel's zoom changed.
    /// </summary>
    public delegate void ZoomChangedEvent(object sender, ZoomEventArgs e);
}
