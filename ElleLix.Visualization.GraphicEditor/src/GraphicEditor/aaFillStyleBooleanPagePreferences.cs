namespace ElleLix.Visualization.GraphicEditor
{
    /// <summary>
    /// Dialog Page Preference class for Fill Style Boolean dialog
    /// </summary>
    internal sealed class aaFillStyleBooleanPagePreferences : aaGenericPagePreferences
    { };
}
