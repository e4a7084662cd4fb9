using System;
using System.Collections.Generic;
using System.IO;
using TagSourceLibrary.Data;
using TagSourceLibrary.PLC;

namespace ADPROTagProvider
{
    /// <summary>
    /// Reads the tag export of a P Series project: a header row, then one row per tag,
    /// "Tag Name,Data Type,Array Size". The array size is empty, a count ("10") or rows by
    /// columns ("3x4"). A row named "Tag.Member" is a member of the structure type of "Tag".
    /// Boolean, Integer, Float and String types are primitive; a type with members is a
    /// structure, any other one unsupported.
    /// </summary>
    internal class VariableReader
    {
        private string _source;
        private Dictionary<string, Structure> _structures;
        private Dictionary<string, DataType> _providerTypes = new Dictionary<string, DataType>();

        public VariableReader(string source, Dictionary<string, Structure> structures)
        {
            _source = source;
            _structures = structures;
        }

        public Dictionary<string, Variable> ReadCSVFile(string path)
        {
            // name -> { type name, array size }, in file order
            Dictionary<string, string[]> rows = new Dictionary<string, string[]>();
            string[] lines = File.ReadAllLines(path);
            for (int i = 1; i < lines.Length; i++)
            {
                string[] columns = lines[i].Split(',');
                if (columns.Length < 2 || columns[0].Trim() == "")
                    continue;
                rows[columns[0].Trim()] = new string[] { columns[1].Trim(), columns.Length > 2 ? columns[2].Trim() : "" };
            }

            Dictionary<string, Variable> variables = new Dictionary<string, Variable>();
            foreach (KeyValuePair<string, string[]> row in rows)
            {
                int dot = row.Key.LastIndexOf('.');
                string[] parent;
                if (dot < 0)
                {
                    Variable variable = new Variable();
                    variable.Name = row.Key;
                    variable.DataType = GetType(row.Value[0]);
                    variable.Dimensions = GetDimensions(row.Value[1]);
                    variables.Add(variable.Name, variable);
                }
                else if (rows.TryGetValue(row.Key.Substring(0, dot), out parent))
                {
                    DataType structure = GetType(parent[0]);
                    string memberName = row.Key.Substring(dot + 1);
                    if (structure.Members == null)
                    {
                        structure.Members = new List<DataTypeMember>();
                        structure.Type = TagType.Structure;
                    }
                    if (!structure.Members.Exists(m => m.Name == memberName))
                    {
                        DataTypeMember member = new DataTypeMember();
                        member.Name = memberName;
                        member.Type = GetType(row.Value[0]);
                        member.Dimensions = GetDimensions(row.Value[1]);
                        structure.Members.Add(member);
                    }
                }
            }
            return variables;
        }

        public Dictionary<string, DataType> GetProviderTypes()
        {
            return _providerTypes;
        }

        /// <summary>
        /// The type of that name, made on first use.
        /// </summary>
        private DataType GetType(string name)
        {
            DataType type;
            if (!_providerTypes.TryGetValue(name, out type))
            {
                type = new DataType(_providerTypes, Constants.Prefix, Constants.SanitizationPrefix, _source, _structures);
                type.Name = name;
                string kind = name.Split(' ')[0];
                if (kind == "Boolean")
                    type.Type = TagType.Boolean;
                else if (kind == "Integer")
                    type.Type = TagType.Integer;
                else if (kind == "Float")
                    type.Type = TagType.Real;
                else if (kind == "String")
                    type.Type = TagType.String;
                else
                    type.Type = TagType.Unsupported;
                _providerTypes.Add(name, type);
            }
            return type;
        }

        private static int[] GetDimensions(string arraySize)
        {
            if (arraySize == "")
                return null;
            return Array.ConvertAll(arraySize.Split('x'), int.Parse);
        }
    }
}
