using System;
using System.Xml;

namespace CalroRel.Util
{
    /// <summary>
    /// One grid column as the Property entries of the grid widget template, numbered like
    /// TrendPoint (ColumnLabel0000, ColumnField0000, ...). A missing child gives an empty
    /// expression.
    /// </summary>
    class GridColumn
    {
        static readonly string[] _names = { "Label", "Field", "Type", "Width", "Align", "Input", "Unit", "DecimalPoints" };
        CWProperty[] _properties;

        public GridColumn(int index, XmlNode column)
        {
            _properties = new CWProperty[_names.Length];
            for (int i = 0; i < _names.Length; i++)
            {
                // Only the label is a string expression.
                _properties[i] = new CWProperty(String.Format("Column{0}{1:D4}", _names[i], index),
                    (column[_names[i]] != null ? column[_names[i]].InnerText : ""), true, _names[i] == "Label", 0);
            }
        }

        public override string ToString()
        {
            return String.Concat((object[])_properties);
        }
    }
}
