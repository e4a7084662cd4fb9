namespace ElleLix.Visualization.GraphicEditor
{
    /// <summary>
    /// Dialog Page Preference class for Radio button group array control dialog
    /// </summary>
    internal sealed class aaRadioButtonGroupArrayControlPagePreferences : aaGenericPagePreferences
    { };
}
