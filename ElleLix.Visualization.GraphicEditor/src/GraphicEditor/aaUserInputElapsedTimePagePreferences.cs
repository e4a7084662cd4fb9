namespace ElleLix.Visualization.GraphicEditor
{
    /// <summary>
    /// Dialog Page Preference class for User Input Elapsed Time dialog
    /// </summary>
    internal sealed class aaUserInputElapsedTimePagePreferences : aaGenericPagePreferences
    { };
}
