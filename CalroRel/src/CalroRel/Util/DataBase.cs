using System;
using System.Xml;

namespace CalroRel.Util
{
    /// <summary>
    /// One grid database as the Property entry DBTableName&lt;index&gt; (its Table/Name) of the grid
    /// widget template.
    /// </summary>
    class DataBase
    {
        CWProperty _tableName;

        public DataBase(int index, XmlNode dataBase)
        {
            XmlNode name = dataBase.SelectSingleNode("Table/Name");
            _tableName = new CWProperty(String.Format("DBTableName{0:D4}", index), (name != null ? name.InnerText : ""), true, true, 0);
        }

        public override string ToString()
        {
            return _tableName.ToString();
        }
    }
}
