// Stand-in for the vendor's CIP connection components: reads a controller's description.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

namespace OMRON.Compolet.CIP
{
    /// <summary>
    /// A controller's description, one declaration a line, "name : type", where type is an
    /// elementary type (VariableType), a data type declared in the file, or
    /// "ARRAY[first..last, ...] OF type". Data types are "TYPE name", member lines, "END_TYPE".
    /// </summary>
    static class Controller
    {
        /// <summary>
        /// Collects declarations into the variable list or, between TYPE and END_TYPE, into a data
        /// type's member list, then resolves each variable's type; "a : ARRAY[1..3, 0..1] OF INT"
        /// gives StartArrayElements {1, 0} and NumberOfElements {3, 2}.
        /// </summary>
        public static Dictionary<string, VariableInfo> Read(string file)
        {
            Dictionary<string, List<string[]>> types = new Dictionary<string, List<string[]>>();
            List<string[]> variables = new List<string[]>();
            List<string[]> current = variables;
            foreach (string line in File.ReadAllLines(file).Select(l => l.Trim()).Where(l => l != ""))
            {
                if (line.StartsWith("TYPE "))
                    types[line.Substring(5).Trim()] = current = new List<string[]>();
                else if (line == "END_TYPE")
                    current = variables;
                else
                    current.Add(line.Split(new[] { ':' }, 2).Select(p => p.Trim()).ToArray());
            }
            return variables.ToDictionary(v => v[0], v => Info(v[0], v[1], types));
        }

        private static VariableInfo Info(string name, string type, Dictionary<string, List<string[]>> types)
        {
            VariableInfo info = new VariableInfo { Name = name };
            Match array = Regex.Match(type, @"^ARRAY\s*\[(.*)\]\s*OF\s+(.+)$", RegexOptions.IgnoreCase);
            if (array.Success)
            {
                int[][] bounds = array.Groups[1].Value.Split(',').Select(d => d.Split(new[] { ".." }, StringSplitOptions.None).Select(int.Parse).ToArray()).ToArray();
                info.IsArray = true;
                info.StartArrayElements = bounds.Select(b => b[0]).ToArray();
                info.NumberOfElements = bounds.Select(b => b[1] - b[0] + 1).ToArray();
                type = array.Groups[2].Value.Trim();
            }
            info.TypeName = type;
            VariableType elementary;
            if (Enum.TryParse(type, true, out elementary) && elementary != VariableType.STRUCT)
                info.Type = elementary;
            else if (types.ContainsKey(type))
            {
                info.Type = VariableType.STRUCT;
                info.StructVariableInfos = types[type].Select(m => Info(m[0], m[1], types)).ToArray();
            }
            else
                throw new InvalidDataException("Unknown data type " + type + " of " + name);
            return info;
        }
    }
}
