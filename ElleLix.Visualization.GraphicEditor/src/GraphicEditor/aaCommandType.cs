namespace ElleLix.Visualization.GraphicEditor
{
    /// <summary>
    /// The commands of the graphic editor, as its menu and its views call them.
    /// </summary>
    public enum aaCommandType
    {
        ImportSymbol,
        Undo,
        Redo,
        LineOptions,
        FontMapping,
        SymbolWizard,
        PanAndZoom,
        CustomPropertiesEditor,
        ScriptEditor
    }
}
