namespace ElleLix.Visualization.SWDefinitionMgr
{
    /// <summary>
    /// Class that represent property of the token. This will also help in reverse polish operation.
    /// </summary>
    public class Token
    {
        /// <summary>
        /// Field that holds the value.
        /// </summary>
        private string value;

        /// <summary>
        /// The associative operator types
        /// </summary>
        internal enum Associate
        {
            /// <summary>
            /// No associativity
            /// </summary>
            None,

            /// <summary>
            /// Left associativity
            /// </summary>
            Left,

            /// <summary>
            /// Right associativity
            /// </summary>
            Right
        }

        /// <summary>
        /// Gets or sets the boolean expression.
        /// </summary>
        internal BooleanExpression BooleanExpression { get; set; }

        /// <summary>
        /// Gets the type of the token. The token or value can be operator literal values, parenthesis.
        /// </summary>
        public TokenType Type { get; internal set; }
        
        /// <summary>
        /// Gets the start index on this token.
        /// </summary>
        public int Position { get; internal set; }

        /// <summary>
        /// Gets the length of the token.
        /// </summary>
        public int Length { get; internal set; }

        /// <summary>
        /// Gets or sets the precedence level of operand.
        /// </summary>
        internal int Precedence { get; set; }

        /// <summary>
        /// Gets or sets the associativity type.
        /// </summary>
        internal Associate Associativity { get; set; }

        /// <summary>
        /// Gets a value indicating whether the token is operator.
        /// </summary>
        /// <value><c>true</c> if this instance is operator otherwise, <c>false</c>.
        /// </value>
        public bool IsOperator
        {
            get { return this.Type == TokenType.UnaryOp || this.Type == TokenType.BinaryOp; }
        }

        /// <summary>
        /// Gets the token value to original boolean expression.
        /// </summary>
        public string Value
        {
            get
            {
                return this.value;
            }

            internal set
            {
                // When the token belongs to an expression, assigning Value splices the new text
                // over Position and Length, which also marks that expression for re-parsing. If
                // the character before Position is '[', the existing brackets are kept; otherwise
                // the value is wrapped in brackets.
                if (this.BooleanExpression != null)
                {
                    string val = (this.Position > 0 && this.BooleanExpression.Text[this.Position - 1] == '[') ? value : "[" + value + "]";
                    this.BooleanExpression.Text = this.BooleanExpression.Text.Substring(0, this.Position)  + val + this.BooleanExpression.Text.Substring(this.Position + this.Length);
                }

                this.value = value;
            }
        }

        /// <summary>
        /// Gets the string representation of the token.
        /// </summary>
        /// <returns>The string representation of the token.</returns>
        public override string ToString()
        {
            return this.Value;
        }

        /// <summary>
        /// Copies this instance.
        /// </summary>
        /// <returns>Copied instance of the token.</returns>
        public Token Copy()
        {
            // BooleanExpression and Position are not copied. Value is set while BooleanExpression
            // is still null, so copying never rewrites any text; callers set the position and
            // owner afterwards.
            return new Token
            {
                Associativity = this.Associativity,
                Precedence = this.Precedence,
                Type = this.Type,
                Value = this.Value,
                Length = this.Length
            };
        }
    }
}
