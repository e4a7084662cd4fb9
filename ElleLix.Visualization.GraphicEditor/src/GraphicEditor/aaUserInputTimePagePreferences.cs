namespace ElleLix.Visualization.GraphicEditor
{
    /// <summary>
    /// Dialog Page Preference class for User Input Time dialog
    /// </summary>
    internal sealed class aaUserInputTimePagePreferences : aaGenericPagePreferences
    { };
}
