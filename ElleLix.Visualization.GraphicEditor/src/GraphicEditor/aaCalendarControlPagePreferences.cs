namespace ElleLix.Visualization.GraphicEditor
{
    /// <summary>
    /// Dialog Page Preference class for Calendar control dialog
    /// </summary>
    internal sealed class aaCalendarControlPagePreferences : aaGenericPagePreferences
    { };
}
