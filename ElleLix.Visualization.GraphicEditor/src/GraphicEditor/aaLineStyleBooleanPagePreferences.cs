namespace ElleLix.Visualization.GraphicEditor
{
    /// <summary>
    /// Dialog Page Preference class for Line Style Boolean dialog
    /// </summary>
    internal sealed class aaLineStyleBooleanPagePreferences : aaGenericPagePreferences
    { };
}
