namespace ElleLix.Visualization.GraphicEditor
{
    /// <summary>
    /// Dialog Page Preference class for List box array control dialog
    /// </summary>
    internal sealed class aaListBoxArrayControlPagePreferences : aaGenericPagePreferences
    { };
}
