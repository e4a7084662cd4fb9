namespace ElleLix.Visualization.GraphicLibrary
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Text;

    /// <summary>
    /// Compiles the text of an expression: numbers, "strings", true/false, references such as
    /// Tank1.Level, the operators + - * / mod, comparisons, and/or/not, and parentheses. The result
    /// tells what the text is (a constant, a single reference or an expression), which references it
    /// reads, and can be evaluated against the values of those references.
    /// </summary>
    public class aaExpressionClientScriptCompiler
    {
        /// <summary>
        /// Compiles the text. Returns null and an error message when the text is not a valid
        /// expression.
        /// </summary>
        internal CompiledExpression Compile(string text, out string error)
        {
            error = string.Empty;
            try
            {
                // Tokenize reads text.Length directly, so text must not be null; empty or blank
                // text yields only the End token and fails in ParsePrimary with "The expression is
                // incomplete."
                Parser parser = new Parser(Tokenize(text));
                // ParseOr is the lowest precedence level, so starting here lets the whole grammar
                // apply; it returns at the first token that no level accepts.
                Node root = parser.ParseOr();
                // Without this check, trailing tokens would be dropped silently: for "1 2" the
                // parser stops before 2, and this throws "Unexpected '2'."
                parser.ExpectEnd();
                return new CompiledExpression(root);
            }
            catch (FormatException e)
            {
                // Only FormatException is caught; every stage raises it with a readable message,
                // and that message becomes the error text.
                error = e.Message;
                return null;
            }
        }

        /// <summary>
        /// A compiled expression.
        /// </summary>
        internal class CompiledExpression
        {
            private readonly Node m_root;

            internal CompiledExpression(Node root)
            {
                m_root = root;
                References = new List<string>();
                // The tree is walked from left to right, so names come out in source order;
                // Reference.CollectReferences skips a name already listed, ignoring case, so "a +
                // A" yields only "a".
                root.CollectReferences(References);
            }

            /// <summary>
            /// The names the expression reads, each once, in the order they appear.
            /// </summary>
            internal List<string> References { get; private set; }

            /// <summary>
            /// The constant value when the whole text is one literal, else null.
            /// </summary>
            internal object LiteralValue
            {
                // Parentheses return their inner node, so "(5)" counts as a literal, but "-5" is a
                // Unary node and gives null here.
                get { Literal literal = m_root as Literal; return literal != null ? literal.Value : null; }
            }

            internal bool IsLiteral
            {
                get { return m_root is Literal; }
            }

            internal bool IsSingleReference
            {
                // Only a bare name such as Tank1.Level qualifies; "(Tank1.Level)" also qualifies
                // because parentheses add no node.
                get { return m_root is Reference; }
            }

            /// <summary>
            /// Evaluates the expression; lookup gives the current value of a reference.
            /// </summary>
            internal object Evaluate(Func<string, object> lookup)
            {
                // With a null lookup every reference evaluates to null, which arithmetic reads as
                // 0; conversion failures, such as a non-numeric string in arithmetic, propagate
                // from here.
                return m_root.Evaluate(lookup);
            }
        }

        #region Tokens

        private enum TokenKind { Number, String, Name, Operator, Open, Close, Comma, End }

        private struct Token
        {
            public TokenKind Kind;
            public string Text;
            /// <summary>
            /// Value is set only for Number and String tokens; names and operators carry their text
            /// only.
            /// </summary>
            public object Value;
        }

        private static List<Token> Tokenize(string text)
        {
            List<Token> tokens = new List<Token>();
            int i = 0;
            // Each branch either advances i by at least one character or throws, so the loop
            // always ends.
            while (i < text.Length)
            {
                char c = text[i];
                if (char.IsWhiteSpace(c))
                {
                    i++;
                }
                else if (char.IsDigit(c) || (c == '.' && i + 1 < text.Length && char.IsDigit(text[i + 1])))
                {
                    // A number may start with a dot when a digit follows, as in ".5"; digits and
                    // dots are taken greedily, so "1.2.3" becomes one token, which TryParse then
                    // rejects.
                    int start = i;
                    while (i < text.Length && (char.IsDigit(text[i]) || text[i] == '.'))
                        i++;
                    // An exponent with an optional sign is included, so "2e-3" parses as 0.002.
                    if (i < text.Length && (text[i] == 'e' || text[i] == 'E'))
                    {
                        i++;
                        if (i < text.Length && (text[i] == '+' || text[i] == '-'))
                            i++;
                        while (i < text.Length && char.IsDigit(text[i]))
                            i++;
                    }
                    string number = text.Substring(start, i - start);
                    double value;
                    if (!double.TryParse(number, NumberStyles.Float, CultureInfo.InvariantCulture, out value))
                        throw new FormatException("Invalid number: " + number);
                    // Plain digit text that fits becomes an int and anything else stays a double:
                    // "42" gives int 42, "42.0" gives double 42, and "3000000000" exceeds
                    // int.MaxValue and stays double. The text carries no sign here, so the value
                    // is never negative.
                    object boxed = (number.IndexOfAny(new[] { '.', 'e', 'E' }) < 0 && value <= int.MaxValue) ? (object)(int)value : value;
                    tokens.Add(new Token { Kind = TokenKind.Number, Text = number, Value = boxed });
                }
                else if (c == '"')
                {
                    StringBuilder sb = new StringBuilder();
                    i++;
                    // A doubled quote inside a string stands for one quote, so "say ""hi""" reads
                    // as say "hi".
                    while (true)
                    {
                        if (i >= text.Length)
                            throw new FormatException("A string is not closed.");
                        if (text[i] == '"')
                        {
                            if (i + 1 < text.Length && text[i + 1] == '"')
                            {
                                sb.Append('"');
                                i += 2;
                                continue;
                            }
                            i++;
                            break;
                        }
                        sb.Append(text[i++]);
                    }
                    tokens.Add(new Token { Kind = TokenKind.String, Text = sb.ToString(), Value = sb.ToString() });
                }
                else if (char.IsLetter(c) || c == '_' || c == '$' || c == '#')
                {
                    int start = i;
                    // Dots and brackets belong to the name, so Tank1.Level and Tag[2] are single
                    // tokens; the words and, or, not, mod, true and false also arrive as names and
                    // are recognized by the parser.
                    while (i < text.Length && (char.IsLetterOrDigit(text[i]) || text[i] == '_' || text[i] == '$' || text[i] == '#' || text[i] == '.'
                                               || text[i] == '[' || text[i] == ']'))
                        i++;
                    tokens.Add(new Token { Kind = TokenKind.Name, Text = text.Substring(start, i - start) });
                }
                else if (c == '(' || c == ')' || c == ',')
                {
                    tokens.Add(new Token { Kind = c == '(' ? TokenKind.Open : (c == ')' ? TokenKind.Close : TokenKind.Comma), Text = c.ToString() });
                    i++;
                }
                else
                {
                    string op = null;
                    // The two-character operators are tried first, so "<=" is not read as "<"
                    // followed by "=".
                    foreach (string candidate in new[] { "<>", "<=", ">=", "==", "+", "-", "*", "/", "<", ">", "=" })
                    {
                        if (string.CompareOrdinal(text, i, candidate, 0, candidate.Length) == 0)
                        {
                            op = candidate;
                            break;
                        }
                    }
                    if (op == null)
                        throw new FormatException("Unexpected character '" + c + "'.");
                    tokens.Add(new Token { Kind = TokenKind.Operator, Text = op });
                    i += op.Length;
                }
            }
            // The End token lets the parser read Current past the last real token without checking
            // bounds.
            tokens.Add(new Token { Kind = TokenKind.End, Text = string.Empty });
            return tokens;
        }

        #endregion

        #region Parser

        private class Parser
        {
            private readonly List<Token> m_tokens;
            /// <summary>
            /// m_position only moves forward; each level consumes its operator token before it
            /// parses the right side.
            /// </summary>
            private int m_position;

            internal Parser(List<Token> tokens)
            {
                m_tokens = tokens;
            }

            private Token Current
            {
                get { return m_tokens[m_position]; }
            }

            private bool IsWord(string word)
            {
                // Keywords match regardless of case, so AND, And and and are the same operator.
                return Current.Kind == TokenKind.Name && string.Equals(Current.Text, word, StringComparison.OrdinalIgnoreCase);
            }

            private bool IsOperator(params string[] ops)
            {
                return Current.Kind == TokenKind.Operator && Array.IndexOf(ops, Current.Text) >= 0;
            }

            internal void ExpectEnd()
            {
                if (Current.Kind != TokenKind.End)
                    throw new FormatException("Unexpected '" + Current.Text + "'.");
            }

            internal Node ParseOr()
            {
                Node left = ParseAnd();
                // The loop builds left-associative trees, so "a or b or c" is (a or b) or c.
                while (IsWord("or"))
                {
                    m_position++;
                    left = new Binary("or", left, ParseAnd());
                }
                return left;
            }

            private Node ParseAnd()
            {
                Node left = ParseNot();
                while (IsWord("and"))
                {
                    m_position++;
                    left = new Binary("and", left, ParseNot());
                }
                return left;
            }

            private Node ParseNot()
            {
                if (IsWord("not"))
                {
                    m_position++;
                    // not recurses into itself, so "not not x" works, and it binds looser than
                    // comparisons, so "not a = b" means not (a = b).
                    return new Unary("not", ParseNot());
                }
                return ParseComparison();
            }

            private Node ParseComparison()
            {
                Node left = ParseSum();
                // Comparisons chain from left to right: in "1 < 2 < 3" the bool result of 1 < 2
                // (true, read as 1) is compared with 3, giving true.
                while (IsOperator("<", ">", "<=", ">=", "=", "==", "<>"))
                {
                    string op = Current.Text;
                    m_position++;
                    left = new Binary(op, left, ParseSum());
                }
                return left;
            }

            private Node ParseSum()
            {
                Node left = ParseProduct();
                while (IsOperator("+", "-"))
                {
                    string op = Current.Text;
                    m_position++;
                    // Subtraction groups from the left: "10 - 2 - 3" is (10 - 2) - 3 = 5.
                    left = new Binary(op, left, ParseProduct());
                }
                return left;
            }

            private Node ParseProduct()
            {
                Node left = ParseUnary();
                while (IsOperator("*", "/") || IsWord("mod"))
                {
                    // mod arrives as a Name token in any spelling, so it is lowercased to match
                    // the "mod" case in Binary.Evaluate.
                    string op = Current.Text.ToLowerInvariant();
                    m_position++;
                    left = new Binary(op, left, ParseUnary());
                }
                return left;
            }

            private Node ParseUnary()
            {
                // Unary signs bind tighter than * and /, so "-2 * 3" is (-2) * 3; "--5" nests two
                // Unary nodes.
                if (IsOperator("-", "+"))
                {
                    string op = Current.Text;
                    m_position++;
                    return new Unary(op, ParseUnary());
                }
                return ParsePrimary();
            }

            private Node ParsePrimary()
            {
                Token token = Current;
                switch (token.Kind)
                {
                    case TokenKind.Number:
                    case TokenKind.String:
                        m_position++;
                        return new Literal(token.Value);
                    case TokenKind.Open:
                        m_position++;
                        // Parsing restarts at the lowest level, so any expression may sit inside
                        // the parentheses, and the parentheses themselves leave no node.
                        Node inner = ParseOr();
                        if (Current.Kind != TokenKind.Close)
                            throw new FormatException("A ')' is missing.");
                        m_position++;
                        return inner;
                    case TokenKind.Name:
                        m_position++;
                        // true and false are checked before the reference rules, so a reference
                        // can never be named true or false.
                        if (string.Equals(token.Text, "true", StringComparison.OrdinalIgnoreCase))
                            return new Literal(true);
                        if (string.Equals(token.Text, "false", StringComparison.OrdinalIgnoreCase))
                            return new Literal(false);
                        // A name followed by '(' would be a function call, and no functions are
                        // accepted, so any such name fails here.
                        if (Current.Kind == TokenKind.Open)
                            throw new FormatException("Unknown function '" + token.Text + "'.");
                        // A trailing dot, as in "Tank1.", is rejected; dots inside the name are
                        // accepted.
                        if (token.Text.EndsWith(".", StringComparison.Ordinal))
                            throw new FormatException("Invalid reference '" + token.Text + "'.");
                        return new Reference(token.Text);
                    default:
                        throw new FormatException(token.Kind == TokenKind.End ? "The expression is incomplete." : "Unexpected '" + token.Text + "'.");
                }
            }
        }

        #endregion

        #region Nodes

        internal abstract class Node
        {
            internal abstract object Evaluate(Func<string, object> lookup);

            internal virtual void CollectReferences(List<string> references)
            {
            }

            protected static double ToDouble(object value)
            {
                // TimeSpan values count in total seconds, so 1 minute 30 seconds reads as 90;
                // Convert turns null into 0 and throws FormatException for a non-numeric string.
                if (value is bool)
                    return (bool)value ? 1 : 0;
                if (value is TimeSpan)
                    return ((TimeSpan)value).TotalSeconds;
                return Convert.ToDouble(value, CultureInfo.InvariantCulture);
            }

            protected static bool ToBoolean(object value)
            {
                if (value is bool)
                    return (bool)value;
                string text = value as string;
                if (text != null)
                {
                    bool parsed;
                    if (bool.TryParse(text, out parsed))
                        return parsed;
                }
                return ToDouble(value) != 0;
            }
        }

        private class Literal : Node
        {
            internal Literal(object value)
            {
                Value = value;
            }

            internal object Value { get; private set; }

            internal override object Evaluate(Func<string, object> lookup)
            {
                return Value;
            }
        }

        private class Reference : Node
        {
            private readonly string m_name;

            internal Reference(string name)
            {
                m_name = name;
            }

            internal override object Evaluate(Func<string, object> lookup)
            {
                return lookup != null ? lookup(m_name) : null;
            }

            internal override void CollectReferences(List<string> references)
            {
                // The comparison ignores case and the first spelling seen is kept.
                if (!references.Exists(r => string.Equals(r, m_name, StringComparison.OrdinalIgnoreCase)))
                    references.Add(m_name);
            }
        }

        private class Unary : Node
        {
            private readonly string m_op;
            private readonly Node m_operand;

            internal Unary(string op, Node operand)
            {
                m_op = op;
                m_operand = operand;
            }

            internal override object Evaluate(Func<string, object> lookup)
            {
                object value = m_operand.Evaluate(lookup);
                if (m_op == "not")
                    return !ToBoolean(value);
                // Unary + still converts its operand, so "+5" yields double 5 rather than int 5.
                return m_op == "-" ? -ToDouble(value) : ToDouble(value);
            }

            internal override void CollectReferences(List<string> references)
            {
                m_operand.CollectReferences(references);
            }
        }

        private class Binary : Node
        {
            private readonly string m_op;
            private readonly Node m_left;
            private readonly Node m_right;

            internal Binary(string op, Node left, Node right)
            {
                m_op = op;
                m_left = left;
                m_right = right;
            }

            internal override void CollectReferences(List<string> references)
            {
                m_left.CollectReferences(references);
                m_right.CollectReferences(references);
            }

            internal override object Evaluate(Func<string, object> lookup)
            {
                // Both operands are evaluated before the operator is chosen, so and and or call
                // lookup for every reference on both sides.
                object left = m_left.Evaluate(lookup);
                object right = m_right.Evaluate(lookup);
                switch (m_op)
                {
                    case "and": return ToBoolean(left) && ToBoolean(right);
                    case "or": return ToBoolean(left) || ToBoolean(right);
                    case "+":
                        // The operands are joined as text when either side is a string: "Level " +
                        // 5 gives "Level 5", and a bool joins as "True" or "False".
                        if (left is string || right is string)
                            return Convert.ToString(left, CultureInfo.InvariantCulture) + Convert.ToString(right, CultureInfo.InvariantCulture);
                        return Arithmetic(left, right, (a, b) => a + b);
                    case "-": return Arithmetic(left, right, (a, b) => a - b);
                    case "*": return Arithmetic(left, right, (a, b) => a * b);
                    // Division always works in doubles: 7 / 2 gives 3.5, and 1 / 0 gives infinity
                    // rather than an exception.
                    case "/": return ToDouble(left) / ToDouble(right);
                    case "mod": return Arithmetic(left, right, (a, b) => a % b);
                    default: return Compare(left, right);
                }
            }

            private static object Arithmetic(object left, object right, Func<double, double, double> operation)
            {
                double result = operation(ToDouble(left), ToDouble(right));
                // An int is kept only when both inputs are ints and the result fits: 7 mod 2 gives
                // int 1, while 2147483647 + 1 gives double 2147483648.
                if (left is int && right is int && result >= int.MinValue && result <= int.MaxValue)
                    return (int)result;
                return result;
            }

            private bool Compare(object left, object right)
            {
                int order;
                if (left is string && right is string)
                    order = string.Compare((string)left, (string)right, StringComparison.CurrentCultureIgnoreCase);
                else
                    order = ToDouble(left).CompareTo(ToDouble(right));
                switch (m_op)
                {
                    case "<": return order < 0;
                    case ">": return order > 0;
                    case "<=": return order <= 0;
                    case ">=": return order >= 0;
                    case "<>": return order != 0;
                    // Both "=" and "==" reach this default case, so they mean the same test.
                    default: return order == 0;
                }
            }
        }

        #endregion
    }
}
