namespace CustomWidgetLib
{
    /// <summary>
    /// Handles the auto size applied by the widget.
    /// </summary>
    /// <param name="left">The left position.</param>
    /// <param name="top">The top position.</param>
    /// <param name="width">The width.</param>
    /// <param name="height">The height.</param>
    public delegate void OnApplyAutoSizeHandler(double left, double top, double width, double height);
}
