using System.Collections.Generic;
using System.IO;
using System.Text;

namespace CsvFile
{
    /// <summary>
    /// Reads the rows of a comma-separated file. A field in double quotes may hold commas, line
    /// breaks and doubled quotes; empty lines are read as the EmptyLineBehavior given says.
    /// </summary>
    internal class CsvFileReader : StreamReader
    {
        private EmptyLineBehavior _emptyLineBehavior;

        public CsvFileReader(string path, EmptyLineBehavior emptyLineBehavior)
            : base(path)
        {
            _emptyLineBehavior = emptyLineBehavior;
        }

        /// <summary>
        /// Fills columns with the next row; false at the end of the input.
        /// </summary>
        public bool ReadRow(List<string> columns)
        {
            columns.Clear();
            string line;
            while ((line = ReadLine()) != null && line.Length == 0)
            {
                switch (_emptyLineBehavior)
                {
                    case EmptyLineBehavior.NoColumns:
                        return true;
                    case EmptyLineBehavior.EmptyColumn:
                        columns.Add("");
                        return true;
                    case EmptyLineBehavior.EndOfFile:
                        return false;
                }
            }
            if (line == null)
                return false;

            int pos = 0;
            StringBuilder value = new StringBuilder();
            while (true)
            {
                value.Length = 0;
                if (pos < line.Length && line[pos] == '"')
                {
                    // Quoted field: runs to the closing quote, over line ends.
                    pos++;
                    while (true)
                    {
                        if (pos == line.Length)
                        {
                            string next = ReadLine();
                            if (next == null)
                                break;
                            value.Append('\n');
                            line = next;
                            pos = 0;
                        }
                        else if (line[pos] != '"')
                            value.Append(line[pos++]);
                        else if (pos + 1 < line.Length && line[pos + 1] == '"')
                        {
                            value.Append('"');
                            pos += 2;
                        }
                        else
                        {
                            pos++;
                            break;
                        }
                    }
                }
                int start = pos;
                while (pos < line.Length && line[pos] != ',')
                    pos++;
                value.Append(line, start, pos - start);
                columns.Add(value.ToString());
                if (pos >= line.Length)
                    return true;
                pos++;
            }
        }
    }
}
