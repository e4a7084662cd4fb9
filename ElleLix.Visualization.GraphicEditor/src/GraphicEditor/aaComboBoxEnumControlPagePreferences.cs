namespace ElleLix.Visualization.GraphicEditor
{
    /// <summary>
    /// Dialog Page Preference class for Combo box enum control dialog
    /// </summary>
    internal sealed class aaComboBoxEnumControlPagePreferences : aaGenericPagePreferences
    { };
}
