namespace ElleLix.Visualization.GraphicEditor
{
    /// <summary>
    /// Dialog Page Preference class for Slider Vertical dialog
    /// </summary>
    internal sealed class aaSliderVerticalPagePreferences : aaGenericPagePreferences
    { };
}
