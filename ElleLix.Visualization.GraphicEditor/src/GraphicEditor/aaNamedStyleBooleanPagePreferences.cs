namespace ElleLix.Visualization.GraphicEditor
{
    /// <summary>
    /// Dialog Page Preference class for Named Style Boolean dialog
    /// </summary>
    internal sealed class aaNamedStyleBooleanPagePreferences : aaGenericPagePreferences
    { };
}
