namespace ElleLix.Visualization.GraphicEditor
{
    /// <summary>
    /// Dialog Page Preference class for Combo box array control dialog
    /// </summary>
    internal sealed class aaComboBoxArrayControlPagePreferences : aaGenericPagePreferences
    { };
}
