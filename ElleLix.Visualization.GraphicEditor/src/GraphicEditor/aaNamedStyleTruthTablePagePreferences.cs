namespace ElleLix.Visualization.GraphicEditor
{
    /// <summary>
    /// Dialog Page Preference class for Named Style Truth Table dialog
    /// </summary>
    internal sealed class aaNamedStyleTruthTablePagePreferences : aaGenericPagePreferences
    { };
}
