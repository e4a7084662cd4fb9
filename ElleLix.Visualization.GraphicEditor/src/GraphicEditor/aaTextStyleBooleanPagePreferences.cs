namespace ElleLix.Visualization.GraphicEditor
{
    /// <summary>
    /// Dialog Page Preference class for Text Style Boolean dialog
    /// </summary>
    internal sealed class aaTextStyleBooleanPagePreferences : aaGenericPagePreferences
    { };
}
