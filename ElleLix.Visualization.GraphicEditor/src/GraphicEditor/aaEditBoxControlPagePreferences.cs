namespace ElleLix.Visualization.GraphicEditor
{
    /// <summary>
    /// Dialog Page Preference class for Edit box control dialog
    /// </summary>
    internal sealed class aaEditBoxControlPagePreferences : aaGenericPagePreferences
    { };
}
