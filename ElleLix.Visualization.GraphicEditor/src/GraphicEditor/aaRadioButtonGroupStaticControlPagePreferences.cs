namespace ElleLix.Visualization.GraphicEditor
{
    /// <summary>
    /// Dialog Page Preference class for Radio button group static control dialog
    /// </summary>
    internal sealed class aaRadioButtonGroupStaticControlPagePreferences : aaGenericPagePreferences
    { };
}
