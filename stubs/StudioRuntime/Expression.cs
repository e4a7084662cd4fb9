// Stand-in for the runtime's expression engine: numbers, "text", tag names, + - * / %, comparisons,
// AND/OR/NOT and parentheses; a leading "Tag = expression" assigns when executed.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace StudioRuntime
{
    internal class Expression
    {
        readonly List<string> _tokens = new List<string>();
        int _pos;
        readonly Func<string, object> _read;

        /// <summary>Name of the tag assigned by "Tag = ...", or null.</summary>
        public string Target { get; private set; }
        /// <summary>Tag names the expression reads.</summary>
        public readonly HashSet<string> Tags = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        readonly Func<object> _root;

        /// <param name="read">Gives a tag's value (string) or throws for an unknown tag.</param>
        public Expression(string text, bool allowAssignment, Func<string, object> read)
        {
            _read = read;
            Tokenize(text);
            if (allowAssignment && _tokens.Count > 2 && IsName(_tokens[0]) && _tokens[1] == "=")
            {
                Target = _tokens[0];
                _pos = 2;
            }
            _root = Or();
            if (_pos != _tokens.Count)
                throw new FormatException("Unexpected '" + _tokens[_pos] + "' in expression");
        }

        public object Evaluate() { return _root(); }

        public static string Format(object value)
        {
            if (value is double d) return d.ToString("R", CultureInfo.InvariantCulture);
            return (string)value;
        }

        public static double ToNumber(object value)
        {
            if (value is double d) return d;
            double r;
            if (double.TryParse((string)value, NumberStyles.Float, CultureInfo.InvariantCulture, out r)) return r;
            throw new FormatException("'" + value + "' is not a number");
        }

        static bool IsName(string t) { return t.Length > 0 && (char.IsLetter(t[0]) || t[0] == '_'); }

        void Tokenize(string s)
        {
            int i = 0;
            while (i < s.Length)
            {
                char c = s[i];
                if (char.IsWhiteSpace(c)) { i++; continue; }
                int start = i;
                if (char.IsDigit(c) || (c == '.' && i + 1 < s.Length && char.IsDigit(s[i + 1])))
                {
                    while (i < s.Length && (char.IsDigit(s[i]) || s[i] == '.')) i++;
                    if (i < s.Length && (s[i] == 'e' || s[i] == 'E'))
                    {
                        i++;
                        if (i < s.Length && (s[i] == '+' || s[i] == '-')) i++;
                        while (i < s.Length && char.IsDigit(s[i])) i++;
                    }
                }
                else if (char.IsLetter(c) || c == '_')
                {
                    while (i < s.Length && (char.IsLetterOrDigit(s[i]) || s[i] == '_' || s[i] == '.')) i++;
                    if (i < s.Length && s[i] == '[')
                    {
                        int close = s.IndexOf(']', i);
                        if (close < 0) throw new FormatException("Missing ']' in expression");
                        i = close + 1;
                    }
                }
                else if (c == '"')
                {
                    int close = s.IndexOf('"', i + 1);
                    if (close < 0) throw new FormatException("Missing '\"' in expression");
                    i = close + 1;
                }
                else if (i + 1 < s.Length && Array.IndexOf(new[] { "==", "<>", "!=", "<=", ">=", "&&", "||" }, s.Substring(i, 2)) >= 0)
                    i += 2;
                else if ("+-*/%()<>=!".IndexOf(c) >= 0)
                    i++;
                else
                    throw new FormatException("Unexpected '" + c + "' in expression");
                _tokens.Add(s.Substring(start, i - start));
            }
        }

        string Peek() { return _pos < _tokens.Count ? _tokens[_pos] : null; }

        bool Accept(params string[] ops)
        {
            string t = Peek();
            if (t == null) return false;
            foreach (string op in ops)
                if (string.Equals(t, op, StringComparison.OrdinalIgnoreCase)) { _pos++; return true; }
            return false;
        }

        static object Bool(bool b) { return b ? 1.0 : 0.0; }

        Func<object> Or()
        {
            Func<object> left = And();
            while (Accept("OR", "||"))
            {
                Func<object> l = left, r = And();
                left = () => Bool(ToNumber(l()) != 0 || ToNumber(r()) != 0);
            }
            return left;
        }

        Func<object> And()
        {
            Func<object> left = Compare();
            while (Accept("AND", "&&"))
            {
                Func<object> l = left, r = Compare();
                left = () => Bool(ToNumber(l()) != 0 && ToNumber(r()) != 0);
            }
            return left;
        }

        Func<object> Compare()
        {
            Func<object> left = Add();
            string op = Peek();
            if (op == "==" || op == "<>" || op == "!=" || op == "<" || op == "<=" || op == ">" || op == ">=")
            {
                _pos++;
                Func<object> l = left, r = Add();
                return () =>
                {
                    object a = l(), b = r();
                    int cmp = (a is string && b is string) ? string.CompareOrdinal((string)a, (string)b) : ToNumber(a).CompareTo(ToNumber(b));
                    switch (op)
                    {
                        case "==": return Bool(cmp == 0);
                        case "<": return Bool(cmp < 0);
                        case "<=": return Bool(cmp <= 0);
                        case ">": return Bool(cmp > 0);
                        case ">=": return Bool(cmp >= 0);
                        default: return Bool(cmp != 0);
                    }
                };
            }
            return left;
        }

        Func<object> Add()
        {
            Func<object> left = Mul();
            for (string op = Peek(); op == "+" || op == "-"; op = Peek())
            {
                _pos++;
                Func<object> l = left, r = Mul();
                if (op == "+")
                    left = () =>
                    {
                        object a = l(), b = r();
                        if (a is string || b is string) return Format(a) + Format(b);
                        return (double)a + (double)b;
                    };
                else
                    left = () => ToNumber(l()) - ToNumber(r());
            }
            return left;
        }

        Func<object> Mul()
        {
            Func<object> left = Unary();
            for (string op = Peek(); op == "*" || op == "/" || op == "%"; op = Peek())
            {
                _pos++;
                Func<object> l = left, r = Unary();
                if (op == "*") left = () => ToNumber(l()) * ToNumber(r());
                else if (op == "/") left = () => ToNumber(l()) / ToNumber(r());
                else left = () => ToNumber(l()) % ToNumber(r());
            }
            return left;
        }

        Func<object> Unary()
        {
            if (Accept("-")) { Func<object> v = Unary(); return () => -ToNumber(v()); }
            if (Accept("NOT", "!")) { Func<object> v = Unary(); return () => Bool(ToNumber(v()) == 0); }
            return Primary();
        }

        Func<object> Primary()
        {
            string t = Peek();
            if (t == null) throw new FormatException("Incomplete expression");
            _pos++;
            if (t == "(")
            {
                Func<object> inner = Or();
                if (!Accept(")")) throw new FormatException("Missing ')' in expression");
                return inner;
            }
            if (t[0] == '"')
            {
                string text = t.Substring(1, t.Length - 2);
                return () => text;
            }
            if (char.IsDigit(t[0]) || t[0] == '.')
            {
                double d = double.Parse(t, NumberStyles.Float, CultureInfo.InvariantCulture);
                return () => d;
            }
            if (IsName(t))
            {
                _read(t); // an unknown tag fails here, when the expression is read
                Tags.Add(t);
                return () =>
                {
                    object v = _read(t);
                    double d;
                    if (v is string s && double.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out d)) return d;
                    return v;
                };
            }
            throw new FormatException("Unexpected '" + t + "' in expression");
        }
    }
}
