namespace ElleLix.Visualization.GraphicEditor
{
    /// <summary>
    /// Dialog Page Preference class for Combo box static control dialog
    /// </summary>
    internal sealed class aaComboBoxStaticControlPagePreferences : aaGenericPagePreferences
    { };
}
