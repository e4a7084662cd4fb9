using System.Collections.Generic;
using CsvFile;
using TagSourceLibrary.Data;

namespace CSVManager
{
    /// <summary>
    /// Reads a tag file: a header row, then one row per tag, "address,type[,...]", where the type
    /// is an IEC name (BOOL, INT, REAL, STRING, ...). Empty lines are skipped.
    /// </summary>
    public class CsvManager
    {
        private string _path;

        public CsvManager(string path)
        {
            _path = path;
        }

        public List<DataBlockType> GetData()
        {
            List<DataBlockType> data = new List<DataBlockType>();
            List<string> columns = new List<string>();
            using (CsvFileReader reader = new CsvFileReader(_path, EmptyLineBehavior.Ignore))
            {
                // The first row names the columns.
                reader.ReadRow(columns);
                while (reader.ReadRow(columns))
                {
                    DataBlockType row = new DataBlockType();
                    row.DriverAddress = columns[0].Trim();
                    row.Type = columns.Count > 1 ? TagTypeConverter.FromIECType(columns[1].Trim()) : TagType.Unsupported;
                    data.Add(row);
                }
            }
            return data;
        }
    }
}
