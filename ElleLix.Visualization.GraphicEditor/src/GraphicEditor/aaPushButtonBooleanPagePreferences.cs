namespace ElleLix.Visualization.GraphicEditor
{
    /// <summary>
    /// Dialog Page Preference class for Push Button Boolean dialog
    /// </summary>
    internal sealed class aaPushButtonBooleanPagePreferences : aaGenericPagePreferences
    { };
}
