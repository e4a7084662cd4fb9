namespace ElleLix.Visualization.GraphicLibrary
{
    /// <summary>
    /// The one gradient setting the fill-style dialog changed, so that a preview adjusts only the
    /// brush; None when more changed.
    /// </summary>
    public enum aaGradientChangeType
    {
        None,
        PeakPosition,
        FallOffRate,
        CenterPoint,
        FocusScale,
        GammaCorrection
    }
}
