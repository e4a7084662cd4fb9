namespace ElleLix.Visualization.GraphicEditor
{
    /// <summary>
    /// Dialog Page Preference class for User Input String dialog
    /// </summary>
    internal sealed class aaUserInputStringPagePreferences : aaGenericPagePreferences
    { };
}
