namespace ElleLix.Visualization.GraphicEditor
{
    /// <summary>
    /// Dialog Page Preference class for Show Symbol dialog
    /// </summary>
    internal sealed class aaShowSymbolPagePreferences : aaGenericPagePreferences
    { };
}
