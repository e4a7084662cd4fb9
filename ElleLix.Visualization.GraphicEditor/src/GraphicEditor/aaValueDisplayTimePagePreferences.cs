namespace ElleLix.Visualization.GraphicEditor
{
    /// <summary>
    /// Dialog Page Preference class for Value Display Time dialog
    /// </summary>
    internal sealed class aaValueDisplayTimePagePreferences : aaGenericPagePreferences
    { };
}
