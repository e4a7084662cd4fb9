// Stand-in for the alarm manager COM provider's filter expressions (SFSetFilterA).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text.RegularExpressions;

namespace AlarmMgrDataProviderCOM
{
    /// <summary>
    /// A filter such as <c>Provider = 'Plant' AND Priority &lt;= 500</c>: conditions joined by AND, each a field
    /// (Provider, Group, Name, Priority, Value, Class, Type or State), an operator (=, &lt;&gt;, &lt;, &gt;, &lt;=, &gt;=)
    /// and a quoted text or a number. Texts compare without regard to case; numbers by value.
    /// </summary>
    internal class AlarmFilter
    {
        private static readonly Regex Condition = new Regex(@"^\s*(\w+)\s*(<>|<=|>=|=|<|>)\s*(?:'([^']*)'|(-?\d+(?:\.\d+)?))\s*$");

        private readonly List<Func<AlarmRecord, bool>> conditions = new List<Func<AlarmRecord, bool>>();

        private AlarmFilter()
        {
        }

        /// <summary>Parses a filter; null when it is not one.</summary>
        public static AlarmFilter Parse(string text)
        {
            var filter = new AlarmFilter();
            foreach (string part in Regex.Split(text, @"\s+AND\s+", RegexOptions.IgnoreCase))
            {
                Match match = Condition.Match(part);
                Func<AlarmRecord, string> field = match.Success ? Field(match.Groups[1].Value) : null;
                if (field == null)
                {
                    return null;
                }

                string op = match.Groups[2].Value;
                string text2 = match.Groups[3].Success ? match.Groups[3].Value : match.Groups[4].Value;
                filter.conditions.Add(record => Compare(field(record), op, text2));
            }

            return filter;
        }

        public bool Matches(AlarmRecord record)
        {
            return this.conditions.TrueForAll(condition => condition(record));
        }

        private static Func<AlarmRecord, string> Field(string name)
        {
            switch (name.ToUpperInvariant())
            {
                case "PROVIDER": return r => r.ProviderName;
                case "GROUP": return r => r.GroupName;
                case "NAME": return r => r.AlarmName;
                case "PRIORITY": return r => r.ar_wPri.ToString(CultureInfo.InvariantCulture);
                case "VALUE": return r => r.Value;
                case "CLASS": return r => r.ar_Class;
                case "TYPE": return r => r.ar_Type;
                case "STATE": return r => r.ar_State.ToString();
                default: return null;
            }
        }

        private static bool Compare(string actual, string op, string expected)
        {
            double a, b;
            int order = double.TryParse(actual, NumberStyles.Float, CultureInfo.InvariantCulture, out a)
                && double.TryParse(expected, NumberStyles.Float, CultureInfo.InvariantCulture, out b)
                ? a.CompareTo(b)
                : string.Compare(actual ?? string.Empty, expected, StringComparison.OrdinalIgnoreCase);
            switch (op)
            {
                case "=": return order == 0;
                case "<>": return order != 0;
                case "<": return order < 0;
                case ">": return order > 0;
                case "<=": return order <= 0;
                default: return order >= 0;
            }
        }
    }
}
