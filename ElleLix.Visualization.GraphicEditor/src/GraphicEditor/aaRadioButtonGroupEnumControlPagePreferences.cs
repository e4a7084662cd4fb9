namespace ElleLix.Visualization.GraphicEditor
{
    /// <summary>
    /// Dialog Page Preference class for Radio button group enum control dialog
    /// </summary>
    internal sealed class aaRadioButtonGroupEnumControlPagePreferences : aaGenericPagePreferences
    { };
}
