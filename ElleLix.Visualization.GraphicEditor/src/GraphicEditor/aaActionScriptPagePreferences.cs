namespace ElleLix.Visualization.GraphicEditor
{
    /// <summary>
    /// Page preference of the action script page, kept for the element's later pages: whether
    /// the trigger details above the script are shown (they are at first).
    /// </summary>
    internal sealed class aaActionScriptPagePreferences : aaGenericPagePreferences
    {
        internal bool ShowConfiguration { get; set; } = true;
    }
}
