using System;
using System.Xml;

namespace CalroRel.Util
{
    /// <summary>
    /// One selected value of a grid as the Property entry SelectedValue&lt;index&gt; of the grid
    /// widget template.
    /// </summary>
    class SelectedValue
    {
        CWProperty _value;

        public SelectedValue(int index, XmlNode value)
        {
            _value = new CWProperty(String.Format("SelectedValue{0:D4}", index), value.InnerText, true, false, 0);
        }

        public override string ToString()
        {
            return _value.ToString();
        }
    }
}
