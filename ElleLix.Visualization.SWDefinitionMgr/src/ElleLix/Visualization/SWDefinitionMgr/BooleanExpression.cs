namespace ElleLix.Visualization.SWDefinitionMgr
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// Class that implements conditional expressions in terms of logical operators:
    /// && (AND), || (OR) and ! (NOT)
    /// The text of a BooleanExpression can contain operators and arbitrary identifiers
    /// delimited as [identifier]
    /// The names of the symbol features can be used as identifiers
    /// </summary>
    public class BooleanExpression
    {
        /// <summary>
        /// The valid reserved words used in boolean expression.
        /// </summary>
        private static readonly Dictionary<string, Token> ReservedWords = new Dictionary
            <string, Token>()
            {
                        { "NOT", new Token { Type = TokenType.UnaryOp, Value = "NOT", Precedence = 3, Associativity = Token.Associate.Right } },

                        { "AND", new Token { Type = TokenType.BinaryOp, Value = "AND", Precedence = 2, Associativity = Token.Associate.Left } },

                        { "OR", new Token { Type = TokenType.BinaryOp, Value = "OR", Precedence = 1, Associativity = Token.Associate.Left } }
            };

        /// <summary>
        /// The valid operators used in boolean expression.
        /// </summary>
        private static readonly Dictionary<string, Token> Operators = new Dictionary<string, Token>()
                                                                          {
                        { "(", new Token { Type = TokenType.OpenParen, Value = "(" } },

                        { ")", new Token { Type = TokenType.CloseParen, Value = ")" } },

                        { "!", new Token { Type = TokenType.UnaryOp, Value = "NOT", Precedence = 3, Associativity = Token.Associate.Right } },

                        { "&", new Token { Type = TokenType.BinaryOp, Value = "AND", Precedence = 2, Associativity = Token.Associate.Left } },

                        { "&&", new Token { Type = TokenType.BinaryOp, Value = "AND", Precedence = 2, Associativity = Token.Associate.Left } },

                        { "|", new Token { Type = TokenType.BinaryOp, Value = "OR", Precedence = 1, Associativity = Token.Associate.Left } },

                        { "||", new Token { Type = TokenType.BinaryOp, Value = "OR", Precedence = 1, Associativity = Token.Associate.Left } }
                                                                          };

        /// <summary>
        /// Field that indicates if we need to again calculate the tree.
        /// </summary>
        private bool needPrepare = true;

        /// <summary>
        /// Field that holds the evaluation tree for boolean expression if it is valid.
        /// </summary>
        private BooleanExpressionTreeNode root;

        /// <summary>
        /// Field that holds the cached token enumeration.
        /// </summary>
        private IEnumerable<Token> cachedTokens;

        /// <summary>
        /// Field that holds the boolean expression text.
        /// </summary>
        private string text;

        /// <summary>
        /// Initializes a new instance of the <see cref="BooleanExpression"/> class.
        /// </summary>
        /// <param name="text">The boolean expression text.</param>
        public BooleanExpression(string text = null)
        {
            // A null text leaves Text null; Evaluate then returns null and Tokens returns an empty
            // list.
            if (text != null)
            {
                Text = text;
            }
        }

        /// <summary>
        /// Gets or sets the boolean expression text.
        /// </summary>
        /// <value>The boolean expression text.</value>
        /// <remarks> The boolean expression text can contain operators and arbitrary identifiers
        /// delimited as [identifier] </remarks>
        public string Text
        {
            get
            {
                return text;
            }

            set
            {
                this.text = value;
                // Any change, including one made through Token.Value, forces the next read of
                // SyntaxStatus, Evaluate or Tokens to re-tokenize and rebuild the tree.
                this.needPrepare = true;
            }
        }

        /// <summary>
        /// Gets the status of boolean syntax.
        /// </summary>
        /// <value>The syntax status of boolean expression.</value>
        public Status SyntaxStatus
        {
            get
            {
                // Blank text is reported valid here, although Prepare itself would throw
                // "Expression has no references" for it.
                if (string.IsNullOrWhiteSpace(Text))
                {
                    return new Status { IsValid = true };
                }

                if (this.needPrepare)
                {
                    try
                    {
                        // Prepare reads SyntaxStatus again after clearing needPrepare, so that
                        // inner read skips this block and checks the cached tokens. Any
                        // ApplicationException it throws, including its own syntax error, shows up
                        // here as invalid with an empty token.
                        Prepare();
                    }
                    catch (ApplicationException)
                    {
                        return new Status { IsValid = false, UnexpectedToken = new Token() };
                    }   
                }

                // Two-state check: operands (a literal, or '(' or NOT before one) must alternate
                // with binary operators or ')'. Example: "[A] && && [B]" fails on the second &&.
                var state = ValidationState.ExpectOperand;
                var parenCount = 0;
                foreach (var t in Tokens)
                {
                    switch (t.Type)
                    {
                        case TokenType.Literal:
                            if (state != ValidationState.ExpectOperand)
                            {
                                return new Status { UnexpectedToken = t };
                            }

                            state = ValidationState.ExpectOperator;
                            break;

                        case TokenType.OpenParen:
                        // NOT and '(' both precede an operand, so the state stays ExpectOperand;
                        // "!![A]" and "!([A])" pass.
                        case TokenType.UnaryOp:
                            if (state != ValidationState.ExpectOperand)
                            {
                                return new Status { UnexpectedToken = t }; 
                            }

                            state = ValidationState.ExpectOperand;
                            if (t.Type == TokenType.OpenParen)
                            {
                                parenCount++;
                            }

                            break;

                        case TokenType.BinaryOp:
                            if (state != ValidationState.ExpectOperator)
                            {
                                return new Status { UnexpectedToken = t };
                            }

                            state = ValidationState.ExpectOperand;
                            break;

                        case TokenType.CloseParen:
                            // A ')' must follow a complete operand and close an open '('; ")[A]("
                            // fails on its first token.
                            if (state != ValidationState.ExpectOperator || parenCount == 0)
                            {
                                return new Status { UnexpectedToken = t };
                            }

                            parenCount--;
                            state = ValidationState.ExpectOperator;
                            break;
                    }
                }

                // Ending while an operand is still expected, as in "[A] ||", or with a '(' still
                // open is reported as EndOfText, which Prepare turns into the "unexpected end"
                // message.
                if (parenCount != 0 || state == ValidationState.ExpectOperand)
                {
                    return new Status { UnexpectedToken = new Token { Type = TokenType.EndOfText } };
                }

                return new Status { IsValid = true };
            }
        }

        /// <summary>
        /// Gets the FSM boolean expression tokens.
        /// </summary>
        /// <value>The FSM boolean expression tokens.</value>
        internal IEnumerable<Token> Tokens
        {
            get
            {
                // The cache is used only after Prepare has cleared needPrepare; before that, every
                // read re-tokenizes the text.
                if (!this.needPrepare)
                {
                    return cachedTokens;
                }

                var tokens = new List<Token>();
                if (this.Text == null)
                {
                    return tokens;
                }

                // Scans by growing the window [start, start + curLen) one character at a time.
                // possibleTok remembers the longest operator or reserved word matched so far, so
                // "&&" wins over "&".
                var start = 0;
                int curLen = 1;
                Token possibleTok = null;

                while (start + curLen <= this.Text.Length)
                {
                    var curText = this.Text.Substring(start, curLen);
                    // Whitespace never starts a token; it is skipped one character at a time.
                    if (string.IsNullOrWhiteSpace(curText))
                    {
                        start++;
                        curLen = 1;
                        continue;
                    }

                    char last = curText[curText.Length - 1];

                    // unfortunately we cannot just test char types because of the &, | and && cases.
                    // So if we're not starting a quoted term, and the string starts with & or | and 
                    // ends with certain terminator characters, we must consume it as a literal.
                    if (possibleTok == null)
                    {
                        // Bracketed names may contain spaces or operator characters, since only
                        // the closing ']' ends them. Unbracketed names end at the first '&', '|',
                        // space, ')' or carriage return, and that character is left for the next
                        // pass.
                        bool quoted = curText[0] == '[';
                        if (quoted && last == ']' ||
                            !quoted && curText.Length > 1 && "&| )\r".Contains(last))
                        {
                            // Example: "[A] && [B]" yields Literal "A" (position 1, length 1), AND
                            // (position 4, length 2) and Literal "B" (position 8, length 1). For
                            // "[A]", curLen is 3 and len drops to 1 once both brackets are
                            // removed.
                            int len = curLen - 1;
                            if (quoted)
                            {
                                // strip the [ ]
                                curText = curText.Substring(1);
                                start++;
                                len--;
                            }
                            
                            // Value is assigned before BooleanExpression in this initializer, so
                            // the Value setter does not rewrite Text while tokenizing.
                            var t = new Token
                                {
                                    Type = TokenType.Literal,
                                    Value = curText.Substring(0, len),
                                    Position = start,
                                    Length = len,
                                    BooleanExpression = this
                                };
                            tokens.Add(t);
                            
                            start += curLen - 1;
                            curLen = 1;
                            continue;
                        }
                    }

                    // A reserved word counts only when whitespace follows it, so "NOT(" or a name
                    // like "ORDER" is not split off as an operator. A word at the very end of the
                    // text never matches here. Matching ignores case.
                    if (start + curLen < this.Text.Length && char.IsWhiteSpace(this.Text[start + curLen]) && BooleanExpression.ReservedWords.ContainsKey(curText.ToUpperInvariant()))
                    {
                        possibleTok = BooleanExpression.ReservedWords[curText.ToUpperInvariant()];
                    }
                    else if (BooleanExpression.Operators.ContainsKey(curText.ToUpperInvariant()))
                    {
                        possibleTok = Operators[curText.ToUpperInvariant()];
                    }
                    else if (possibleTok != null)
                    {
                        // possibleTok is set and the window has grown one character past it, so
                        // the operator is emitted without that last character and scanning
                        // restarts right after it.
                        var t = possibleTok.Copy(); // this is an element of Operators or ReservedWords, so make sure we don't modify it!
                        t.Position = start;
                        t.Length = curLen - 1;
                        t.BooleanExpression = this;

                        tokens.Add(t);
                        possibleTok = null;
                        start += curLen - 1;
                        curLen = 1;

                        continue;
                    }

                    curLen++;
                }

                if (possibleTok != null)
                {
                    // The text ended on an operator, as in "[A] &&".
                    tokens.Add(possibleTok);
                    start += curLen - 1; // <- increment start to position at the end of the token.
                }


                // add any remaining content as a Literal
                if (this.Text.Substring(start).Trim().Length > 0)
                {
                    // A name running to the end of the text has no terminator, so it is only
                    // emitted here.
                    tokens.Add(new Token
                    {
                        Type = TokenType.Literal,
                        Value = this.Text.Substring(start),
                        Position = start,
                        Length = curLen - 1, // <- shorten length based on increment.
                        BooleanExpression = this
                    });
                }

                // save the results of the processing for subsequent calls of Tokens
                cachedTokens = tokens;

                return tokens;
            }
        }

        /// <summary>
        /// Gets the reverse polish tokens from the tokens collection.
        /// We are using reverse polish technique to convert infix expression to reverse polish
        /// expression and later we can use these tokens to calculate the final value.
        /// </summary>
        /// <value>The reverse polish tokens.</value>
        private IEnumerable<Token> ReversePolishTokens
        {
            get
            {
                // Shunting-yard conversion to postfix, reversed at the end so each operator comes
                // before its operands for MakeExpressionTree.
                var tokens = new Queue<Token>();
                var operators = new Stack<Token>();
                foreach (var t in Tokens)
                {
                    switch (t.Type)
                    {
                        case TokenType.Literal:
                            tokens.Enqueue(t);
                            break;

                        case TokenType.UnaryOp:
                        case TokenType.BinaryOp:

                            // Precedence is NOT 3, AND 2, OR 1. Left-associative AND and OR pop
                            // operators of equal or higher precedence; right-associative NOT pops
                            // only higher ones, so "NOT NOT [A]" stacks both NOTs.
                            while (operators.Count > 0 && operators.Peek().IsOperator
                                && ((t.Associativity == Token.Associate.Left && t.Precedence <= operators.Peek().Precedence)
                                || (t.Associativity == Token.Associate.Right && t.Precedence < operators.Peek().Precedence)))
                            {
                                tokens.Enqueue(operators.Pop());
                            }
                            operators.Push(t);
                            break;

                        case TokenType.OpenParen:
                            operators.Push(t);
                            break;

                        case TokenType.CloseParen:
                            while (operators.Count > 0 && operators.Peek().Type != TokenType.OpenParen)
                            {
                                tokens.Enqueue(operators.Pop());
                            }

                            if (operators.Count == 0)
                            {
                                throw new ApplicationException("Closing parenthesis found with no matching open parenthesis");
                            }

                            // throw away the '(' too
                            operators.Pop();

                            break;

                        default:
                            break;
                    }
                }

                // Stops at a leftover '('; an unbalanced '(' is reported by SyntaxStatus as
                // EndOfText.
                while (operators.Count > 0 && operators.Peek().IsOperator)
                {
                    tokens.Enqueue(operators.Pop());
                }

                // Example: "[A] || [B] && [C]" gives postfix A B C AND OR, returned as OR AND C B
                // A.
                return tokens.Reverse();
            }
        }

        /// <summary>
        /// Evaluates the symbol expression based on the symbol's list of features and also on which exist, which are enabled and selected.
        /// </summary>
        /// <param name="referenceResolver">The reference resolver which returns the feature as present, enabled, and selected based on the feature name.</param>
        /// <returns>Nothing if the boolean expression is not valid otherwise evaluation result of the boolean expression.
        /// </returns>
        public bool? Evaluate(ReferenceResolver referenceResolver)
        {
            // Only null text returns null here; empty or blank text reaches Prepare and throws
            // ApplicationException.
            if (Text == null)
            {
                return null;
            }

            if (this.needPrepare)
            {
                this.Prepare();
            }

            return this.root.Evaluate(referenceResolver);
        }

        /// <summary>
        /// Builds the evaluation tree from the expression text and validates its syntax.
        /// </summary>
        private void Prepare()
        {
            // Reading the first token checks for an empty expression and also sets Current, which
            // MakeExpressionTree expects to be set.
            var polishNotationTokensEnumerator = ReversePolishTokens.GetEnumerator();
            polishNotationTokensEnumerator.MoveNext();
            if (polishNotationTokensEnumerator.Current == null)
            {
                throw new ApplicationException("Expression has no references");
            }

            this.root = MakeExpressionTree(polishNotationTokensEnumerator);
            // Cleared before reading SyntaxStatus so that property does not call Prepare again and
            // recurse.
            this.needPrepare = false;
            var status = this.SyntaxStatus;
            if (!status.IsValid)
            {
                this.needPrepare = true;
                if (status.UnexpectedToken.Type == TokenType.EndOfText)
                {
                    throw new ApplicationException("Unexpected end of expression encountered");
                }

                throw new ApplicationException(
                    string.Format(
                        "Unexpected token '{0}' found at position {1}. Are you missing a '[' ?",
                        status.UnexpectedToken, status.UnexpectedToken.Position + 1));
            }
        }

        /// <summary>
        /// Creates the expression tree logically similar to what we have on paper. This will evaluate the ands, 
        ///  or and not condition. 
        /// All the identified tokens will be on leaf node.
        /// </summary>
        /// <param name="polishNotationTokensEnumerator">The reverse polish notation based tokens iterator.</param>
        /// <returns>Returns the root expression tree node.</returns>
        private static BooleanExpressionTreeNode MakeExpressionTree(IEnumerator<Token> polishNotationTokensEnumerator)
        {
            // An operator short of operands runs the enumerator out. Mono's enumerator then gives
            // a null Current (.NET kept the last token), so the end is reported here.
            if (polishNotationTokensEnumerator.Current == null)
            {
                throw new ApplicationException("Unexpected end of expression encountered");
            }

            // start with a literal. Just return it as a leaf
            if (polishNotationTokensEnumerator.Current.Type == TokenType.Literal)
            {
                // Each branch moves the enumerator past the token it consumed, so the next
                // recursive call starts on the next operand.
                var leaf = new BooleanExpressionTreeNode(polishNotationTokensEnumerator.Current.Value);
                polishNotationTokensEnumerator.MoveNext();
                return leaf;
            }

            // NOT only has one operand
            if (polishNotationTokensEnumerator.Current.Value == "NOT")
            {
                // Operator Value is the normalized word for both forms, so these comparisons also
                // cover "!", "&", "&&", "|" and "||".
                if (!polishNotationTokensEnumerator.MoveNext())
                {
                    throw new ApplicationException("Unexpected end of expression encountered");
                }

                var operand = MakeExpressionTree(polishNotationTokensEnumerator);
                return new BooleanExpressionTreeNode(BooleanExpressionTreeNode.BooleanOperator.Not, operand, null);
            }

            // AND has two
            if (polishNotationTokensEnumerator.Current.Value == "AND")
            {
                if (!polishNotationTokensEnumerator.MoveNext())
                {
                    throw new ApplicationException("Unexpected end of expression encountered");
                }

                // From OR AND C B A, the tree is OR(AND(C, B), A): operands come out in reverse
                // textual order, which does not change an AND or OR result.
                var lhs = MakeExpressionTree(polishNotationTokensEnumerator);
                var rhs = MakeExpressionTree(polishNotationTokensEnumerator);
                return new BooleanExpressionTreeNode(BooleanExpressionTreeNode.BooleanOperator.And, lhs, rhs);
            }

            // OR has two
            if (polishNotationTokensEnumerator.Current.Value == "OR")
            {
                if (!polishNotationTokensEnumerator.MoveNext())
                {
                    throw new ApplicationException("Unexpected end of expression encountered");
                }

                var lhs = MakeExpressionTree(polishNotationTokensEnumerator);
                var rhs = MakeExpressionTree(polishNotationTokensEnumerator);
                return new BooleanExpressionTreeNode(BooleanExpressionTreeNode.BooleanOperator.Or, lhs, rhs);
            }

            // Parentheses never reach the reverse polish sequence, so only an unrecognized token
            // gets here.
            return null;
        }

        /// <summary>
        /// Validation state of the finite state machine (FSM) boolean expression.
        /// </summary>
        private enum ValidationState
        {
            /// <summary>
            /// Expect operand
            /// </summary>
            ExpectOperand,

            /// <summary>
            /// Expect operator
            /// </summary>
            ExpectOperator,
        }
    }
}
