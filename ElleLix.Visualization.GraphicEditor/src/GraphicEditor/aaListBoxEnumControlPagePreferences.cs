namespace ElleLix.Visualization.GraphicEditor
{
    /// <summary>
    /// Dialog Page Preference class for List box enum control dialog
    /// </summary>
    internal sealed class aaListBoxEnumControlPagePreferences : aaGenericPagePreferences
    { };
}
