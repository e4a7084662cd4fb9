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
        External
    }
}
