// Stand-in helper: the line format spoken between the StudioToolkit stand-ins and the runtime stand-in.
using System;
using System.Collections.Generic;
using System.Text;

namespace StudioToolkitWrapper
{
    /// <summary>
    /// One request or record a line; fields split by TAB; '\', TAB, CR and LF escaped as \\ \t \r \n.
    /// An answer is "OK\t&lt;n&gt;" and n record lines, or "ERR\t&lt;type&gt;\t&lt;code&gt;\t&lt;message&gt;".
    /// </summary>
    internal static class Wire
    {
        public static string Escape(string s)
        {
            if (s == null) return "";
            StringBuilder sb = new StringBuilder(s.Length);
            foreach (char c in s)
            {
                switch (c)
                {
                    case '\\': sb.Append("\\\\"); break;
                    case '\t': sb.Append("\\t"); break;
                    case '\n': sb.Append("\\n"); break;
                    case '\r': sb.Append("\\r"); break;
                    default: sb.Append(c); break;
                }
            }
            return sb.ToString();
        }

        public static string Unescape(string s)
        {
            StringBuilder sb = new StringBuilder(s.Length);
            for (int i = 0; i < s.Length; i++)
            {
                char c = s[i];
                if (c == '\\' && i + 1 < s.Length)
                {
                    c = s[++i];
                    sb.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c);
                }
                else
                    sb.Append(c);
            }
            return sb.ToString();
        }

        public static string Join(params object[] fields)
        {
            string[] parts = new string[fields.Length];
            for (int i = 0; i < fields.Length; i++)
                parts[i] = Escape(Convert.ToString(fields[i], System.Globalization.CultureInfo.InvariantCulture));
            return string.Join("\t", parts);
        }

        public static string[] Split(string line)
        {
            string[] parts = line.Split('\t');
            for (int i = 0; i < parts.Length; i++)
                parts[i] = Unescape(parts[i]);
            return parts;
        }

        public static string Ok(List<string> records)
        {
            StringBuilder sb = new StringBuilder("OK\t" + records.Count);
            foreach (string r in records)
                sb.Append('\n').Append(r);
            return sb.ToString();
        }
    }
}
