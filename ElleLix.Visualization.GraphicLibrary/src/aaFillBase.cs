namespace ElleLix.Visualization.GraphicLibrary
{
    using System;
    using System.Drawing;
    using System.Globalization;
    using System.IO;
    using System.Xml;

    /// <summary>
    /// The base of the fills a fill style paints with (solid, gradient, pattern, texture): the
    /// transparency from 0 (opaque) to 100 (invisible), the colors the fill is made of, the brush
    /// that paints it and its binary and XML forms.
    /// </summary>
    public abstract class aaFillBase : IDisposable
    {
        private const string m_xmlAttribute_Transparency = "Transparency";

        private byte m_transparency;

        public abstract aaFillType FillType { get; }

        public byte Transparency
        {
            get { return m_transparency; }
            set { m_transparency = (byte)Math.Min((int)value, 100); }
        }

        /// <summary>
        /// The fill's first, second or third color (1, 2, 3); Color.Empty for a color the fill
        /// does not have.
        /// </summary>
        internal abstract Color GetColor(int number);

        /// <summary>
        /// Sets the fill's first, second or third color; a color the fill does not have is
        /// left alone.
        /// </summary>
        internal abstract void SetColor(int number, Color color);

        /// <summary>
        /// A brush that paints the fill over the given rectangle.
        /// </summary>
        internal abstract Brush CreateBrush(RectangleF rect);

        public abstract aaFillBase Clone();

        public virtual void Dispose()
        {
        }

        internal virtual void Save(BinaryWriter w)
        {
            w.Write(m_transparency);
        }

        internal virtual void Load(BinaryReader r, uint graphicVersion)
        {
            m_transparency = r.ReadByte();
        }

        internal virtual void Save(XmlDocument doc, XmlNode node)
        {
            SetAttribute(doc, node, m_xmlAttribute_Transparency, m_transparency.ToString(CultureInfo.InvariantCulture));
        }

        internal virtual void Load(XmlNode node, uint graphicVersion)
        {
            string value = GetAttribute(node, m_xmlAttribute_Transparency);
            if (value != null)
                Transparency = byte.Parse(value, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// The color as painted: its alpha scaled down by the transparency.
        /// </summary>
        internal Color Paint(Color color)
        {
            return Color.FromArgb(color.A * (100 - m_transparency) / 100, color);
        }

        /// <summary>
        /// Creates the fill of the given type, empty, to be loaded.
        /// </summary>
        internal static aaFillBase Create(aaFillType fillType)
        {
            switch (fillType)
            {
                case aaFillType.Gradient: return new aaGradientFill();
                case aaFillType.Pattern: return new aaPatternFill();
                case aaFillType.Texture: return new aaTextureFill();
                case aaFillType.Solid: return new aaSolidFill();
                default: return null;
            }
        }

        internal static void SetAttribute(XmlDocument doc, XmlNode node, string name, string value)
        {
            XmlAttribute attr = doc.CreateAttribute(name);
            attr.Value = value;
            node.Attributes.SetNamedItem(attr);
        }

        internal static string GetAttribute(XmlNode node, string name)
        {
            XmlNode attr = node.Attributes != null ? node.Attributes.GetNamedItem(name) : null;
            return attr != null ? attr.Value : null;
        }
    }
}
