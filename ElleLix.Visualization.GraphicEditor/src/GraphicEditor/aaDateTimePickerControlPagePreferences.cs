namespace ElleLix.Visualization.GraphicEditor
{
    /// <summary>
    /// Dialog Page Preference class for Date time picker control dialog
    /// </summary>
    internal sealed class aaDateTimePickerControlPagePreferences : aaGenericPagePreferences
    { };
}
