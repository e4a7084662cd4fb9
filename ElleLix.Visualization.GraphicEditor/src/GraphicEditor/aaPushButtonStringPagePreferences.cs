namespace ElleLix.Visualization.GraphicEditor
{
    /// <summary>
    /// Dialog Page Preference class for Push Button String dialog
    /// </summary>
    internal sealed class aaPushButtonStringPagePreferences : aaGenericPagePreferences
    { };
}
