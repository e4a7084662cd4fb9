namespace ElleLix.Visualization.GraphicEditor
{
    /// <summary>
    /// Dialog Page Preference class for List box static control dialog
    /// </summary>
    internal sealed class aaListBoxStaticControlPagePreferences : aaGenericPagePreferences
    { };
}
