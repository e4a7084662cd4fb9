namespace ElleLix.Visualization.GraphicEditor
{
    /// <summary>
    /// Dialog Page Preference class for Trend Pen dialog
    /// </summary>
    internal sealed class aaTrendPenPagePreferences : aaGenericPagePreferences
    { };
}
