using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace MobileAccessConfiguration
{
    public static class UtilFunctions
    {
        /// <summary>
        /// Drops the alpha byte from Color.ToString, so #FF008044 becomes #008044.
        /// </summary>
        public static string ToHTMLHex(System.Windows.Media.Color color)
        {
            string hexadecimal = color.ToString();
            return "#" + hexadecimal.Substring(3);
        }

        /// <summary>
        /// The search text is matched literally, and $ is doubled so the replacement is literal
        /// too. An empty search matches at every position.
        /// </summary>
        public static string ReplaceCaseInsensitive(this string input, string search, string replacement)
        {
            return Regex.Replace(
                input,
                Regex.Escape(search),
                replacement.Replace("$", "$$"),
                RegexOptions.IgnoreCase
            );
        }

        /// <summary>
        /// Records the locator and result, and refills sb, only when the text changed. A null value
        /// (an area inserted without a label) has nothing to replace.
        /// </summary>
        public static bool CheckReplaceRegister(string value, string find_text, string replace_text, string locator, List<KeyValuePair<string,string>> reps, StringBuilder sb)
        {
            if (value == null)
                return false;
            string result = ReplaceCaseInsensitive(value, find_text, replace_text);
            if (result != value)
            {
                reps.Add(new KeyValuePair<string,string>(locator,result));
                sb.Length = 0;
                sb.Append(result);
                return true;
            }
            return false;
        }
    }
}
