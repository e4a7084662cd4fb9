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
        ManufacturingViewType,
        Expression,
        FloatCompare,
        CompiledExpression,
        ScriptExpression,
        Script,

        // A single reference and an expression over references, under the names the
        // animations' files test for them.
        Tag = Reference,
        Attribute = Reference,
        DataSourceReference = Reference,
        Animator = Reference,
        ExternalTagReference = Reference,
        ClientTag = Reference,
        DataSourceExpression = Expression,
        AnimatorTooltip = Expression,
        ExternalTagReferenceArray = Expression,
        DAReference = Expression,
        Function = Expression,

        // The names the editor's controls use.
        Basic = Text,
        StringTable = Text,
        Value = Constant,
        Const = Constant,
        AttributeReference = Reference,
        StringLiteral = ConstString
    }
}
