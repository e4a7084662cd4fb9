namespace ElleLix.Visualization.GraphicEditor
{
    /// <summary>
    /// Dialog Page Preference class for Check box control dialog
    /// </summary>
    internal sealed class aaCheckBoxControlPagePreferences : aaGenericPagePreferences
    { };
}
