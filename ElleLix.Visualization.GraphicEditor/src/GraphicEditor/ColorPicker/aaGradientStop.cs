namespace ElleLix.Visualization.GraphicEditor.ColorPicker
{
    /// <summary>
    /// Gradient stop positions of a custom border panel (its GradientStopPosition).
    /// </summary>
    public static class aaGradientStop
    {
        /// <summary>
        /// No fade: the panel's background starts in its color.
        /// </summary>
        public const int Start = 0;
    }
}
