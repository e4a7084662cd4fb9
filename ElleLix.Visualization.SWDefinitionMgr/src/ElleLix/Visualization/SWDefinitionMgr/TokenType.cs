namespace ElleLix.Visualization.SWDefinitionMgr
{
    /// <summary>
    /// The kind of a token of a boolean expression.
    /// </summary>
    public enum TokenType
    {
        /// <summary>
        /// A name, such as [Option] or Group.Choice.
        /// </summary>
        Literal,

        /// <summary>
        /// NOT.
        /// </summary>
        UnaryOp,

        /// <summary>
        /// AND or OR.
        /// </summary>
        BinaryOp,

        /// <summary>
        /// An opening parenthesis.
        /// </summary>
        OpenParen,

        /// <summary>
        /// A closing parenthesis.
        /// </summary>
        CloseParen,

        /// <summary>
        /// The end of the text, where an operand was still expected.
        /// </summary>
        EndOfText
    }
}
