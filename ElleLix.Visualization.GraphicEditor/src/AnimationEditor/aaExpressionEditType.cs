namespace ElleLix.Visualization.AnimationEditor
{
    /// <summary>
    /// What an expression field takes: an expression, a plain string, or a reference of a kind.
    /// </summary>
    public enum aaExpressionEditType
    {
        Expression,
        String,
        StringLiteral,
        Attribute,
        AttributeReference,
        Element,
        Embeddable,
        SymbolsOnly,
        VisualElementReference
    }
}
