namespace ElleLix.Visualization.GraphicEditor
{
    /// <summary>
    /// Dialog Page Preference class for Alarm dialog
    /// </summary>
    internal sealed class aaAlarmPagePreferences : aaGenericPagePreferences
    { };
}
