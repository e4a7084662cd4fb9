namespace ElleLix.Visualization.GraphicLibraryPublic
{
    /// <summary>
    /// What the text of an expression turned out to be when it was compiled.
    /// </summary>
    public enum aaExpressionType
    {
        Unknown,
        NotAnExpression,
        Constant,
        StringConstant,
        ConstString,
        Literal,
        String,
        Text,
        Reference,
        DAReference,
        Attribute,
        ClientTag,
        Tag,
        ExternalTagReference,
        ExternalTagReferenceArray,
        DataSourceReference,
        ManufacturingViewType,
        Expression,
        FloatCompare,
        DataSourceExpression,
        CompiledExpression,
        ScriptExpression,
        Script,
        Function,
        Animator,
        AnimatorTooltip,

        // The names the editor's controls use.
        Basic = Text,
        StringTable = Text,
        Value = Constant,
        Const = Constant,
        AttributeReference = Reference,
        StringLiteral = ConstString
    }
}
