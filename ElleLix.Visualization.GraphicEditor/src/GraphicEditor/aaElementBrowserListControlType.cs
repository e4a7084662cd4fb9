namespace ElleLix.Visualization.GraphicEditor
{
    /// <summary>
    /// What a row of the elements page's property list is.
    /// </summary>
    public enum aaElementBrowserListControlType
    {
        GraphicAttribute,
        GraphicProperty,
        GraphicMethod
    }
}
