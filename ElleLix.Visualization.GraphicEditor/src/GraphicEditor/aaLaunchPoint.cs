namespace ElleLix.Visualization.GraphicEditor
{
    /// <summary>
    /// Where the graphic being edited belongs: an object, a template, or the library of visual
    /// elements.
    /// </summary>
    public enum aaLaunchPoint
    {
        AutomationObject,
        TemplateObject,
        VisualElementLibrary
    }
}
