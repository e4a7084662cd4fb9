namespace ElleLix.Visualization.GraphicEditor
{
    /// <summary>
    /// What the elements page of the galaxy browser lists: nothing (the page is left out), the
    /// elements, the graphic elements with their properties, their custom properties only.
    /// </summary>
    public enum aaElementBrowserDisplayType
    {
        None,
        Elements,
        GraphicElements,
        GraphicProperties,
        CustomProperties,
        Symbol,
        ActiveXGroup
    }
}
