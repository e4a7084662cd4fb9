namespace ElleLix.Visualization.GraphicEditor
{
    /// <summary>
    /// Dialog Page Preference class for Point dialog
    /// </summary>
    internal sealed class aaPointPagePreferences : aaGenericPagePreferences
    { };
}
