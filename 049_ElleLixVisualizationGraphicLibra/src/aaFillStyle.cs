namespace ElleLix.Visualization.GraphicLibrary
{
    using System;
    using System.Drawing;
    using System.IO;
    using System.Xml;

    /// <summary>
    /// How an area, a line or a text is painted: the fill type, its (first) color and a
    /// transparency from 0 (opaque) to 100 (invisible).
    /// </summary>
    public class aaFillStyle : IDisposable
    {
        private const string m_xmlAttribute_FillType = "FillType";
        private const string m_xmlAttribute_Color = "Color";
        private const string m_xmlAttribute_Transparency = "Transparency";

        private aaFillType m_fillType = aaFillType.Solid;
        private Color m_color = Color.Black;
        private int m_transparency;

        public aaFillStyle()
        {
        }

        public aaFillStyle(aaColor color)
        {
            m_color = color;
        }

        public aaFillStyle(aaColor color, int transparency)
            : this(color)
        {
            m_transparency = transparency;
        }

        public aaFillStyle(BinaryReader r, uint graphicVersion)
        {
            Load(r, graphicVersion);
        }

        public aaFillType FillType
        {
            get { return m_fillType; }
            set { m_fillType = value; }
        }

        /// <summary>
        /// The color of a solid fill, and the first color of the other fill types.
        /// </summary>
        public Color Color
        {
            get { return m_color; }
            set { m_color = value; }
        }

        /// <summary>
        /// The first color of the fill.
        /// </summary>
        public Color Color1
        {
            get { return m_color; }
        }

        public int Transparency
        {
            get { return m_transparency; }
            set { m_transparency = Math.Max(0, Math.Min(100, value)); }
        }

        /// <summary>
        /// Turns a gradient, pattern or texture fill into a solid fill of its first color.
        /// </summary>
        public void ConvertToSolidColor()
        {
            if (m_fillType != aaFillType.NoFill)
                m_fillType = aaFillType.Solid;
        }

        public aaFillStyle Clone()
        {
            return (aaFillStyle)MemberwiseClone();
        }

        public void Dispose()
        {
        }

        public void Save(BinaryWriter w)
        {
            w.Write((int)m_fillType);
            w.Write(m_color.ToArgb());
            w.Write(m_transparency);
        }

        public void Load(BinaryReader r, uint graphicVersion)
        {
            m_fillType = (aaFillType)r.ReadInt32();
            m_color = Color.FromArgb(r.ReadInt32());
            m_transparency = r.ReadInt32();
        }

        public void Save(XmlDocument doc, XmlNode node, aaXMLFormat eFormat)
        {
            SetAttribute(doc, node, m_xmlAttribute_FillType, m_fillType.ToString());
            SetAttribute(doc, node, m_xmlAttribute_Color, aaColor.ColorToXML(m_color, true));
            SetAttribute(doc, node, m_xmlAttribute_Transparency, m_transparency.ToString(System.Globalization.CultureInfo.InvariantCulture));
        }

        public void Load(XmlNode node, uint graphicVersion)
        {
            XmlNode attr = node.Attributes.GetNamedItem(m_xmlAttribute_FillType);
            if (attr != null)
                m_fillType = (aaFillType)Enum.Parse(typeof(aaFillType), attr.Value, true);
            attr = node.Attributes.GetNamedItem(m_xmlAttribute_Color);
            if (attr != null)
                m_color = aaColor.ColorFromXML(attr.Value);
            attr = node.Attributes.GetNamedItem(m_xmlAttribute_Transparency);
            if (attr != null)
                m_transparency = int.Parse(attr.Value, System.Globalization.CultureInfo.InvariantCulture);
        }

        private static void SetAttribute(XmlDocument doc, XmlNode node, string name, string value)
        {
            XmlAttribute attr = doc.CreateAttribute(name);
            attr.Value = value;
            node.Attributes.SetNamedItem(attr);
        }
    }
}
