namespace ElleLix.Visualization.GraphicEditor
{
    /// <summary>
    /// Dialog Page Preference class for Hyperlink dialog
    /// </summary>
    internal sealed class aaHyperlinkPagePreferences : aaGenericPagePreferences
    { };
}
