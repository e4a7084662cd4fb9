using System.Collections.Generic;
using CalroRel.Util;

namespace CalroRel
{
    /// <summary>
    /// One data source found by the parser (combo box list or database, trend, grid).
    /// </summary>
    public class RENMENOScreenParserDataSource
    {
        public int Id { get; set; }
        public ScreenDataSourceType DSType { get; set; }
        public string Config { get; set; }
        public string Reload { get; set; }
        public List<string> Columns { get; } = new List<string>();
    }
}
