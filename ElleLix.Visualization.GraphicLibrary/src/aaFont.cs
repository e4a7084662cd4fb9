/*
 * Describes the font of an element's text as plain settable values and converts it three ways: a
 * culture-dependent "name, size pt" text, a binary record written and read in one fixed field
 * order, and XML attributes on a node the caller gives. Loading from XML overwrites only the
 * attributes the node carries, so absent ones keep the values the font already held.
 */
namespace ElleLix.Visualization.GraphicLibrary
{
    using System;
    using System.Drawing;
    using System.Globalization;
    using System.IO;
    using System.Xml;

    /// <summary>
    /// The font of an element's text: name, size, style, unit and character set, with its text
    /// description and its binary and XML forms.
    /// </summary>
    public class aaFont : IDisposable
    {
        /// <summary>
        /// These attribute names are what saved XML holds; changing one leaves that setting in
        /// existing files unread, so it keeps its current value.
        /// </summary>
        private const string m_xmlAttribute_Name = "FontName";
        private const string m_xmlAttribute_Size = "FontSize";
        private const string m_xmlAttribute_Style = "FontStyle";
        private const string m_xmlAttribute_Unit = "FontUnit";
        private const string m_xmlAttribute_Charset = "FontCharset";

        /// <summary>
        /// The font a new text element gets: Arial, 10 points.
        /// </summary>
        public aaFont()
            : this("Arial", 10f, FontStyle.Regular, GraphicsUnit.Point, 1)
        {
        }

        /// <summary>
        /// Takes the GDI character set byte from the Font, so the script is kept along with the
        /// name, size, style and unit.
        /// </summary>
        public aaFont(Font font)
            : this(font.Name, font.Size, font.Style, font.Unit, font.GdiCharSet)
        {
        }

        public aaFont(string name, float size, FontStyle style, GraphicsUnit unit, byte scriptCharset)
        {
            Name = name;
            Size = size;
            Style = style;
            Unit = unit;
            ScriptCharset = scriptCharset;
        }

        public string Name { get; set; }

        public float Size { get; set; }

        public FontStyle Style { get; set; }

        public GraphicsUnit Unit { get; set; }

        /// <summary>
        /// The GDI character set of the font.
        /// </summary>
        public byte ScriptCharset { get; set; }

        public bool Bold
        {
            // Style is a flag set, so each of these four tests one bit: Bold | Italic makes Bold
            // and Italic true and Underline false.
            get { return (Style & FontStyle.Bold) != 0; }
        }

        public bool Italic
        {
            get { return (Style & FontStyle.Italic) != 0; }
        }

        public bool Underline
        {
            get { return (Style & FontStyle.Underline) != 0; }
        }

        public bool Strikeout
        {
            get { return (Style & FontStyle.Strikeout) != 0; }
        }

        /// <summary>
        /// The name and size, e.g. "Arial, 10pt".
        /// </summary>
        public string Description
        {
            // The size is formatted with the current culture, so 10.5 shows as "Arial, 10.5pt" in
            // English and "Arial, 10,5pt" in German.
            get { return string.Format(CultureInfo.CurrentCulture, "{0}, {1}pt", Name, Size); }
        }

        public aaFont Clone()
        {
            // A shallow copy is enough here because every property is a value type or an immutable
            // string.
            return (aaFont)MemberwiseClone();
        }

        public void Dispose()
        {
        }

        public void Save(BinaryWriter w)
        {
            // Load reads these five fields back in this exact order with the same types, so a
            // change here must be made there too; BinaryWriter writes the name length-prefixed.
            w.Write(Name);
            w.Write(Size);
            w.Write((int)Style);
            w.Write((int)Unit);
            w.Write(ScriptCharset);
        }

        public void Load(BinaryReader r, uint graphicVersion)
        {
            Name = r.ReadString();
            Size = r.ReadSingle();
            Style = (FontStyle)r.ReadInt32();
            Unit = (GraphicsUnit)r.ReadInt32();
            ScriptCharset = r.ReadByte();
        }

        /// <summary>
        /// Writes the font as attributes of the node.
        /// </summary>
        public void Save(XmlDocument doc, XmlNode node)
        {
            aaFillBase.SetAttribute(doc, node, m_xmlAttribute_Name, Name);
            // XmlConvert writes the size culture-invariantly; the style goes out as enum names
            // such as "Bold, Italic", which Enum.Parse in Load reads back case-insensitively.
            aaFillBase.SetAttribute(doc, node, m_xmlAttribute_Size, XmlConvert.ToString(Size));
            aaFillBase.SetAttribute(doc, node, m_xmlAttribute_Style, Style.ToString());
            aaFillBase.SetAttribute(doc, node, m_xmlAttribute_Unit, Unit.ToString());
            aaFillBase.SetAttribute(doc, node, m_xmlAttribute_Charset, XmlConvert.ToString(ScriptCharset));
        }

        public void Load(XmlNode node, uint graphicVersion)
        {
            string value;
            // Each attribute is applied only when present, so a node without FontSize keeps the
            // current size.
            if ((value = aaFillBase.GetAttribute(node, m_xmlAttribute_Name)) != null)
                Name = value;
            if ((value = aaFillBase.GetAttribute(node, m_xmlAttribute_Size)) != null)
                Size = XmlConvert.ToSingle(value);
            if ((value = aaFillBase.GetAttribute(node, m_xmlAttribute_Style)) != null)
                Style = (FontStyle)Enum.Parse(typeof(FontStyle), value, true);
            if ((value = aaFillBase.GetAttribute(node, m_xmlAttribute_Unit)) != null)
                Unit = (GraphicsUnit)Enum.Parse(typeof(GraphicsUnit), value, true);
            if ((value = aaFillBase.GetAttribute(node, m_xmlAttribute_Charset)) != null)
                ScriptCharset = XmlConvert.ToByte(value);
        }
    }
}
