namespace ElleLix.Visualization.GraphicEditor
{
    /// <summary>
    /// Dialog Page Preference class for Disable dialog
    /// </summary>
    internal sealed class aaDisablePagePreferences : aaGenericPagePreferences
    { };
}
