namespace ElleLix.Visualization.GraphicLibrary
{
    /// <summary>
    /// What an expression is compiled for.
    /// </summary>
    public enum aaCompileContext
    {
        Animation,
        ActionScript,
        CustomPropertyBase,
        CustomPropertyOverride,
        ElementSearch,
        WidgetProperty,
        ClientScript,
        External,

        // The names the editor's pages use.
        ScriptAction = ActionScript,
        aaContext_Animation = Animation,
        // The editor's custom properties: a graphic's own, and those of an embedded symbol.
        ConstantParameter = CustomPropertyBase,
        EmbeddedSymbolParameter = CustomPropertyOverride,
        // The scripts of a symbol (its predefined and named scripts) run as client scripts.
        SymbolContext = ClientScript
    }
}
