namespace ElleLix.Visualization.GraphicEditor
{
    /// <summary>
    /// Dialog Page Preference class for User Input Analog dialog
    /// </summary>
    internal sealed class aaUserInputAnalogPagePreferences : aaGenericPagePreferences
    { };
}
