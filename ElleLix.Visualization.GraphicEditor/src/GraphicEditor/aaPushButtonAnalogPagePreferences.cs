namespace ElleLix.Visualization.GraphicEditor
{
    /// <summary>
    /// Dialog Page Preference class for Push Button Analog dialog
    /// </summary>
    internal sealed class aaPushButtonAnalogPagePreferences : aaGenericPagePreferences
    { };
}
