namespace ElleLix.Visualization.GraphicEditor.UIComponents
{
    /// <summary>
    /// The kinds of visual elements a graphic widget list shows.
    /// </summary>
    public enum aaGraphicWidgetType
    {
        Symbol,
        ClientControl,
        Widget
    }
}
