namespace ElleLix.Visualization.SWDefinitionMgr
{
    using System;

    /// <summary>
    /// Finite state machine booleanexpression tree node. This will refer to the tokens and will allow us 
    /// to evaluate the boolean values (and/ or/ not).
    /// </summary>
    internal class BooleanExpressionTreeNode
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="BooleanExpressionTreeNode"/> class.
        /// </summary>
        /// <param name="op">The operator of the boolean expression.</param>
        /// <param name="left">The node at left side.</param>
        /// <param name="right">The node at right side.</param>
        internal BooleanExpressionTreeNode(BooleanOperator op, BooleanExpressionTreeNode left, BooleanExpressionTreeNode right)
        {
            // NOT nodes use only Left; Right is null for them.
            Op = op;
            Left = left;
            Right = right;
            Literal = null;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="BooleanExpressionTreeNode"/> class.
        /// </summary>
        /// <param name="literal">The literal.</param>
        internal BooleanExpressionTreeNode(string literal)
        {
            Op = BooleanOperator.Leaf;
            Left = Right = null;
            Literal = literal;
        }

        /// <summary>
        /// Gets the Boolean Operator.
        /// </summary>
        private BooleanOperator Op { get; }
        
        /// <summary>
        /// Gets the left side operand.
        /// </summary>
        private BooleanExpressionTreeNode Left { get; }
        
        /// <summary>
        /// Gets the right side operand.
        /// </summary>
        private BooleanExpressionTreeNode Right { get; }
        
        /// <summary>
        /// Gets the literal to be evaluate as boolean value.
        /// </summary>
        private string Literal { get; }

        /// <summary>
        /// Evaluates the tree.
        /// </summary>
        /// <param name="resolver">The resolver for node literal to boolean value.</param>
        /// <returns>The evaluated value which can be true or false.</returns>
        public bool? Evaluate(ReferenceResolver resolver)
        {
            // Three-valued: a null from any operand makes And, Or and Not null. Both sides are
            // always evaluated with no short-circuit, so "[Known] || [Unknown]" is null even when
            // Known is true.
            switch (Op)
            {
                case BooleanOperator.Leaf:
                    // Literal is the bracket-free name, possibly dotted like "Group.Choice"; only
                    // the resolver gives it meaning.
                    return resolver(Literal);

                case BooleanOperator.Not:
                    var nvalue = Left.Evaluate(resolver);
                    return nvalue == null ? (bool?)null : !Left.Evaluate(resolver);
                case BooleanOperator.Or:
                    var lvalue = Left.Evaluate(resolver);
                    var rvalue = Right.Evaluate(resolver);
                    return (lvalue == null || rvalue == null) ? (bool?)null : (lvalue == true || rvalue == true);
                case BooleanOperator.And:
                    lvalue = Left.Evaluate(resolver);
                    rvalue = Right.Evaluate(resolver);
                    return (lvalue == null || rvalue == null) ? (bool?)null : (lvalue == true && rvalue == true);
                default:
                    // Not reached for the four defined operators.
                    return null;
            }
        }

        /// <summary>
        /// Boolean Operator that can be applid on tokens.
        /// </summary>
        internal enum BooleanOperator
        {
            /// <summary>
            /// This will be last node on tree and will contain associated literal for bool conversion.
            /// </summary>
            Leaf,

            /// <summary>
            /// This is and operator
            /// </summary>
            And,

            /// <summary>
            /// This is or operator
            /// </summary>
            Or,

            /// <summary>
            /// This is not operator
            /// </summary>
            Not
        }
    }
}
